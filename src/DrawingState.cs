/*
 * Enables the grider drawing surface for the current letter. After an idle countdown, it plays the
 * letter's tutorial clip on the shared legacy Animation with the hand shown, repeating until
 * NumberOfPlay runs out. Any mouse press ends the tutorial at once. Ends removes the clip, hides
 * the hand, disables and wipes the grider, and shows the slider's middle sprite again.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Drawing State")]
public class DrawingState : State
{
    /// <summary>
    /// Seconds of idle time before the tutorial starts; Starts copies it into _time.
    /// </summary>
    public float CountDownTime = 3f;
    /// <summary>
    /// Play budget for the tutorial, copied into _numnerofplay on every entry.
    /// </summary>
    public int NumberOfPlay = 3;

    private StateManager _stateManager;
    private GameManager _gameManager;
    private Animation animation;
    private AnimationClip animationClip;
    private float _time = 3f;

    private int _numnerofplay;
    private bool isAnimationInitialized;

    public override void Starts(GameManager gm, StateManager sm)
    {
        _stateManager = sm;
        _stateManager.grider.enabled = true;
        _time = CountDownTime;
        _gameManager = gm;
        animation = _stateManager.TuitorialAnimation;
        animationClip = _gameManager.CurrentLoadedLetter.TuitorialAnimation;
        _numnerofplay = NumberOfPlay;
        isAnimationInitialized = false;
    }

    public override void Updates()
    {
        if (Input.GetMouseButtonDown(0))
        {
                endTuitorial();
        }

        // When both counters are at or below zero the tutorial is finished or cancelled;
        // endTuitorial sets both to -1, so every later frame returns here.
        if (_numnerofplay <= 0 && _time <= 0)
        {
            return;
        }

        if (_time <= 0)
        {
            if (!isAnimationInitialized)
            {
                StartTuiorial();
                isAnimationInitialized = true;
            }

            // A play starts only after the previous one ends. With NumberOfPlay 3, StartTuiorial
            // plays the clip once, and this line plays it as the counter goes 3→2 and 2→1. The 1→0
            // play is stopped in the same frame by endTuitorial below.
            if (!animation.IsPlaying(animationClip.name) && _numnerofplay > 0)
            {
                animation.Play(animationClip.name);
                _numnerofplay--;
            }

            if (_numnerofplay <= 0)
            {
                endTuitorial();
            }
        }
        else
        {
            _time -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Stops the clip and hides the hand only if the tutorial was started, so a click during the
    /// countdown just cancels it. Both counters are then set to -1.
    /// </summary>
    private void endTuitorial()
    {
         if (isAnimationInitialized)
            {
            animation.Stop(animationClip.name);
            _stateManager.Hand.SetActive(false);
        }
        _numnerofplay = -1;
        _time = -1;
    }

    private void StartTuiorial()
    {
        // In this mode the hand is moved to the letter's Yposition, the same height TrasitionState
        // gives the centre slot.
        if (!_gameManager.IsUsingNormalTransform)
        {
            _stateManager.Hand.transform.position = new Vector3(0, _gameManager.CurrentLoadedLetter.Yposition, 0);
        }


        _stateManager.Hand.SetActive(true);
        // The Animation component plays only legacy clips, so the flag is set before AddClip.
        animationClip.legacy = true;


        animation.AddClip(animationClip, animationClip.name);
        animation.Play(animationClip.name);
    }

    public override void Ends()
    {
        if (isAnimationInitialized)
        {
            // The clip is removed so that each entry adds the current letter's clip afresh under
            // its name.
            animation.RemoveClip(animationClip.name);
            animation.Stop(animationClip.name);
            _stateManager.Hand.SetActive(false);
        }

        _stateManager.grider.enabled = false;
        _stateManager.grider.Wipe();
        _stateManager.LetterSlider.EnableMidleSprite();
    }
}
