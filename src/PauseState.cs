/*
 * Switches the pause button to the paused sprite and disables the Slider component and the grider
 * while paused. Ends re-enables both and restores the playing sprite.
 */
using UnityEngine;


[CreateAssetMenu(menuName = "Pause State")]
public class PauseState : State
{

    private StateManager _stateManager;
    public Sprite Pausedimage;
    public Sprite PlayingImage;

    public override void Starts(GameManager gm, StateManager sm)
    {
        _stateManager = sm;
        _stateManager.PauseButton.sprite = Pausedimage;
        // Disabling the Slider component stops its Update, so edge clicks cannot start a
        // transition while paused.
        _stateManager.LetterSlider.enabled = false;
        _stateManager.grider.enabled = false;

    }

    public override void Updates()
    {
       
    }

    public override void Ends()
    {
        _stateManager.grider.enabled = true;
        _stateManager.LetterSlider.enabled = true;
        _stateManager.PauseButton.sprite = PlayingImage;
    }
}
