/*
 * Waits WatingTime seconds between a slide and the next letter's AnimationState, fading audio each
 * frame with the grider disabled. Ends re-enables the grider and resets the volumes.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Waiting state")]
public class WaitingState : State
{
    
    private float _time;
    
    private GameManager _gameManager;
    private StateManager _stateManager;
    
    private AudioManager _audioManager;
    
    public float WatingTime;

    public State AnimationState;
    
    public override void Starts(GameManager gm,StateManager sm)
    {
        _gameManager = gm;
        _stateManager = sm;

        // Entry time; the wait is measured against Time.time, so it counts scaled game time.
        _time = Time.time;
        // Deletes any animation through the GameManager and shows the middle sprite again before
        // the wait.
        _gameManager.DeleteAnimation();
        _stateManager.LetterSlider.EnableMidleSprite();
        _audioManager = _stateManager.AudioManager;
        _stateManager.grider.enabled = false;
        

    }

    public override void Updates()
    {
        _audioManager.FadeOut();
        // Example: with WatingTime 1, the switch happens on the first frame more than one second
        // after entry.
        if (Time.time - _time > WatingTime)
        {
            _gameManager.SetState(AnimationState);
        }
    }

    public override void Ends()
    {
        _stateManager.grider.enabled = true;
        _stateManager.AudioManager.ResetVolumes();
    }
}
