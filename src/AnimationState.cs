/*
 * Plays the current letter's intro animation and audio, then hands control to DrawingState. On
 * Starts, a letter with no animation goes straight to DrawingState. Otherwise the animation prefab
 * is instantiated once under AnimationHolder and registered with the AnimationController found in
 * the scene, or restarted if it already exists. Updates counts clicks near the world origin and,
 * on the second one, deletes the animation and switches to drawing. As an IAnimationDelegate it
 * also switches to drawing when Disabled is called.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Animation State")]
public class AnimationState : State,IAnimationDelegate
{

    private GameManager _gameManager;
    private StateManager _stateManager;
    public State DrawingState;
    private GameObject _currentAnimation;
    private AnimationController _animatorController;
    private AudioManager _audioManager;
    private Letter _anbaniLetter;
    /// <summary>
    /// Counts clicks landing within 3.5 world units of the origin; Starts resets it to zero on
    /// every entry.
    /// </summary>
    private int _clickCount;

    public override void Starts(GameManager gm, StateManager sm)
    {
        
        _clickCount = 0;
        _gameManager = gm;
        _stateManager = sm;
        _stateManager.grider.enabled = false;
        _audioManager = _stateManager.AudioManager;

        _anbaniLetter = _gameManager.CurrentLoadedLetter;

        if (_gameManager.CurrentLoadedLetter.Animation != null)
        {
            // The middle slider sprite is hidden so that the animation shows in its place; it is
            // re-enabled when the user skips by clicking.
            _stateManager.LetterSlider.DisableMidleSprite();
        }
       

        if (_gameManager.CurrentLoadedLetter.Animation == null)
        {
            // Starts does not return here, so the letter audio at the end of Starts still plays.
            _gameManager.SetState(DrawingState);
        }
        else if (_currentAnimation == null)
        {
            // _currentAnimation is a field of this ScriptableObject asset, so it keeps its value
            // between entries and this branch runs only while it is still null.
            _currentAnimation = _gameManager.MyInstansiate(_gameManager.CurrentLoadedLetter.Animation,_stateManager.AnimationHolder.transform );
            _animatorController = Object.FindObjectOfType<AnimationController>();
            _animatorController.Register(this,name);
            _animatorController.StartAnimation();
            _animatorController._animatonLeftLetter = false;
        }

        else
        {
            _animatorController.StartAnimation();
        }
        
        PlayLetterAudio(true);
    }

    public override void Updates()
    {

        if (Input.GetMouseButtonDown(0))
        {
            
            Vector2 clickPoint = _stateManager._mainCamera.ScreenToWorldPoint(Input.mousePosition);
            // Example: a click at world (2, 2) has a magnitude of about 2.83 and counts, while one
            // at (3, 3) is about 4.24 and is ignored.
            if (clickPoint.magnitude < 3.5)
            {
                _clickCount++;
            }

            // The count is not reset here, so once it reaches 2 any later click also runs this
            // block until Starts resets it.
            if (_clickCount >= 2)
            {
                _animatorController.DeleteAnimation(); 
                _gameManager.SetState(DrawingState);
                _currentAnimation.SetActive(false);
                _stateManager.LetterSlider.EnableMidleSprite();
            }
        }

    }
    public override void Ends()
    {
        _stateManager.grider.enabled = true;
        if(_animatorController!=null)
            _animatorController.PauseAnimation();
    }
    /// <summary>
    /// Reloads the current letter's clip into the AudioManager, then plays it when action is true
    /// or stops it when false; a letter with no clip does nothing.
    /// </summary>
    private void PlayLetterAudio(bool action)
    {
      
        _anbaniLetter = _gameManager.CurrentLoadedLetter;
        
        if (_anbaniLetter.AudioClip == null)
        {
            return;
        }
        _audioManager.InitClipForLetter(_anbaniLetter.AudioClip);
        if (action)
        {
            _audioManager.PlayLetter();
        }
        else
        {
            _audioManager.StopLetter();
        }
        
    }
    
    public void Delete()
    {
      
    }

    public void Enabled()
    {
        
    }

    public void Disabled()
    {
        // When the AnimationController reports Disabled through IAnimationDelegate, the state
        // moves on to drawing.
        _gameManager.SetState(DrawingState);
        
    }

    public void Pause()
    {
    }
}
