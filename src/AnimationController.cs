using UnityEngine;

/// <summary>
/// Sits on each letter's animation prefab and tells the registered delegate what its Animation does.
/// </summary>
public class AnimationController : MonoBehaviour
{
    /// <summary>
    /// Set once the clip has run to its end by itself.
    /// </summary>
    public bool _animatonLeftLetter;

    private Animation _animation;
    private IAnimationDelegate _animationDelegate;
    private bool _isStarted;

    private void Awake()
    {
        _animation = GetComponent<Animation>();
    }

    private void Update()
    {
        if (_isStarted && !_animation.isPlaying && !_animatonLeftLetter)
        {
            _animatonLeftLetter = true;
            Tell(Action.Disable);
        }
    }

    public void Register(IAnimationDelegate animationDelegate, string delegateName)
    {
        _animationDelegate = animationDelegate;
    }

    /// <summary>
    /// Plays the clip the first time, and afterwards resumes it where it was paused.
    /// </summary>
    public void StartAnimation()
    {
        if (!_isStarted)
        {
            _animation.Play();
            _isStarted = true;
        }

        _animation.enabled = true;
        Tell(Action.Enable);
    }

    public void PauseAnimation()
    {
        _animation.enabled = false;
        Tell(Action.Pause);
    }

    public void DeleteAnimation()
    {
        _animation.Stop();
        _isStarted = false;
        Tell(Action.Delete);
    }

    private void Tell(Action action)
    {
        switch (action)
        {
            case Action.Enable:
                _animationDelegate.Enabled();
                break;
            case Action.Disable:
                _animationDelegate.Disabled();
                break;
            case Action.Pause:
                _animationDelegate.Pause();
                break;
            case Action.Delete:
                _animationDelegate.Delete();
                break;
        }
    }
}
