using UnityEngine;

/// <summary>
/// While enabled, draws the strokes of a trace with TrailFollow and marks the letter's trace points
/// they pass. Once a stroke ends with every point marked, the success state follows.
/// </summary>
public class Grider : MonoBehaviour
{
    public float Radius = 0.5f;

    [SerializeField] private TrailFollow _trailFollow;
    [SerializeField] private Camera _mainCamera;
    [SerializeField] private StateManager _stateManager;

    private bool[] _isPointPassed;
    private bool _isNewPointPassed;
    private bool _isStrokeKept;

    private void Update()
    {
        var letter = GameManager.Instance.CurrentLoadedLetter;
        if (_isPointPassed == null)
            _isPointPassed = new bool[letter.TracePoints.Length];

        if (Input.GetMouseButton(0))
        {
            Vector2 mousePoint = _mainCamera.ScreenToWorldPoint(Input.mousePosition);
            _trailFollow.TrailSpown(mousePoint);
            Vector2 centre = _stateManager.LetterSlider.LeterT[1].position;
            for (int i = 0; i < letter.TracePoints.Length; i++)
            {
                if (!_isPointPassed[i] && Vector2.Distance(centre + letter.TracePoints[i], mousePoint) < Radius)
                {
                    _isPointPassed[i] = true;
                    _isNewPointPassed = true;
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (System.Array.TrueForAll(_isPointPassed, isPassed => isPassed))
            {
                GameManager.Instance.SetState(_stateManager.BustiState);
                return;
            }

            // A stroke that passed no new point is taken back. The first kept stroke stays on line 0,
            // and later strokes are drawn on line 1.
            if (!_isNewPointPassed)
            {
                if (_isStrokeKept)
                    _trailFollow.ResetTwo();
                else
                    _trailFollow.Resets();
            }
            else
            {
                _isStrokeKept = true;
            }

            _isNewPointPassed = false;
            _trailFollow.TrailInit();
        }
    }

    public void Wipe()
    {
        _isPointPassed = null;
        _isNewPointPassed = false;
        _isStrokeKept = false;
        _trailFollow.Wipe();
        _trailFollow.TrailInit();
    }
}
