/*
 * While active, it shows the letter panel and hides the slider and animation holder; Ends reverses
 * all three.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "Loby State")]
public class LobyState : State
{
 
    private StateManager _stateManager;
    
    public override void Starts(GameManager gm, StateManager sm)
    {
        _stateManager = sm;
        _stateManager.LetterPanel.SetActive(true);
        _stateManager.SliderGameObject.SetActive(false);
        _stateManager.AnimationHolder.SetActive(false);
    }

    /// <summary>
    /// There is no per-frame work, and the state never changes state on its own.
    /// </summary>
    public override void Updates(){}

    public override void Ends()
    {
        _stateManager.LetterPanel.SetActive(false);
        _stateManager.SliderGameObject.SetActive(true);
        _stateManager.AnimationHolder.SetActive(true);
    }
}
