/*
 * Draws a pointer trail on one of two child LineRenderers cloned from the Line prefab. TrailInit
 * picks the active line, TrailSpown appends spaced points, and ResetTwo, Resets and Wipe clear
 * lines and restart the stroke.
 */
using UnityEngine;

public class TrailFollow : MonoBehaviour
{
    public GameObject Line;

    private Vector3 _lastPoints;

    private LineRenderer[] _lineRenderers;
    private LineRenderer _line;
    private int _currentIndex;
    private int _pointCount;

    public float distance = .2f;
    
    private bool _firstDraw = true;

    public int Count => _pointCount;

    void Awake()
    {
        if (_lineRenderers == null)
        {
            InitLine();
            _line = _lineRenderers[_currentIndex];
            _currentIndex = 1;
        }
    }

    private void InitLine()
    {
        _lineRenderers = new LineRenderer[2];
        for (int i = 0; i < 2; i++)
        {
            _lineRenderers[i] = Instantiate(Line, Vector3.zero, Quaternion.identity, transform).GetComponent<LineRenderer>();
        }
    }

    public void TrailInit()
    {
        if (_lineRenderers == null)
        {
            InitLine();
        }

        _line = _lineRenderers[_currentIndex];
        _currentIndex = 1;
        _firstDraw = true;
    }

    private void SetPoint(Vector2 point)
    {
        Vector3 pos = new Vector3(point.x, point.y, 0);

        _pointCount++;
        _line.positionCount = _pointCount;
        _line.SetPosition(_pointCount - 1, pos);

        _lastPoints = pos;
    }

    public void TrailSpown(Vector2 mousePos)
    {

        // The first call after a reset clears the line and plants the start point; later points
        // need more than distance, so with 0.2 a move from (0,0) to (0.1,0.1), about 0.14, is
        // skipped.
        if (_firstDraw)
        {
            _pointCount = 0;
            _line.positionCount = 0;
            _lastPoints = mousePos;
            SetPoint(mousePos);
            _firstDraw = false;
            
        }
        else if (Vector2.Distance(_lastPoints, mousePos) > distance)
        {
            SetPoint(mousePos);
            _lastPoints = mousePos;
        }
    }

    public void ResetTwo()
    {
        _lineRenderers[1].positionCount = 0;
        _pointCount = 0;
        _firstDraw = true;
    }

    public void Resets()
    {
        _lineRenderers[0].positionCount = 0;
        _currentIndex = 0;
        _pointCount = 0;
        _firstDraw = true;
    }

    public void Wipe()
    {
        _firstDraw = true;
        _lineRenderers[0].positionCount = 0;
        _lineRenderers[1].positionCount = 0;
        _currentIndex = 0;
        _pointCount = 0;
    }
}
