/*
 * Shows the about canvas while hiding the grider, the slider and the animation holder, and brings
 * the slider and holder back on exit. setPrevuseState returns to whatever state the StateManager
 * holds as PreviuseState.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "About State")]
public class AboutState : State
{
    private GameManager _gameManager;
    private StateManager _stateManager;

    public override void Starts(GameManager gm, StateManager sm)
    {
        _gameManager = gm;
        _stateManager = sm;

        _stateManager.grider.enabled = false;
        _stateManager.SliderGameObject.SetActive(false);
        _stateManager.AnimationHolder.SetActive(false);

        _stateManager.AboutCanvase.SetActive(true);
    }

    public override void Updates()
    {
        
    }

    public override void Ends()
    {
        // grider is not re-enabled here, so it stays disabled until some other code enables it.
        _stateManager.AboutCanvase.SetActive(false);
        
        _stateManager.SliderGameObject.SetActive(true);
        _stateManager.AnimationHolder.SetActive(true);
    }

    public void setPrevuseState()
    {
        _gameManager.SetState(_stateManager.PreviuseState);
    }
}
