/*
 * Slides the letter carousel one step like TrasitionState, but at constant velocity instead of
 * MoveTowards targets. Each frame every transform moves by 6.6 times Speed times deltaTime in one
 * direction, and scales change linearly by 0.6 times the same factor. The grider stays enabled
 * during the slide, and there is no height offset or audio fade. Once the old middle letter passes
 * x ±6.6, Ends snaps everything to exact slots, shifts CurrentLetterIndex and reorders the
 * slider's transforms the same way TrasitionState does.
 */
using UnityEngine;


[CreateAssetMenu(menuName = "Translating state Normal")]
public class TrasitionStateNormal : State
{
    public float Speed = 5f;
    public State WaitingState;
    
    private GameManager _gameManager;
    private StateManager _stateManager;
    private Slider _slider;
    
    private Transform[] _holder;
    
   
    private Transform _left;
    private Transform _right;
    private Side _side;

    /// <summary>
    /// This is the displacement for one full step. Because it is scaled by Speed times deltaTime,
    /// at Speed 5 a step takes 0.2 seconds.
    /// </summary>
    private readonly Vector3 _moveDirection = new Vector3(6.6f,0f,0f);
    /// <summary>
    /// Scale change for one step, from 1 down to 0.4, spread over the same time as the move.
    /// </summary>
    private readonly Vector3 _scaleDirection = new Vector3(0.6f,0.6f,0.6f);

    

    private readonly Vector3 _zeroP = new Vector3(0f,0f,0.5f);
    private readonly Vector3 _leftP = new Vector3(-6.6f,0f,0.5f);
    private readonly Vector3 _rightP = new Vector3(6.6f,0f,0.5f);
    private readonly Vector3 _leftmostP = new Vector3(-13.2f,0f,5f);
    private readonly Vector3 _rightmostP = new Vector3(13.2f,0f,0.5f);
    
    private readonly Vector3 _minScale = new Vector3(.4f,.4f,.4f);
    private readonly Vector3 _maxScale = new Vector3(1f,1f,1f);
    
    /// <summary>
    /// The value is +1 for a left click, which moves everything right, and -1 for a right click,
    /// which moves everything left.
    /// </summary>
    private float _direction;
    private bool _isleft;

    public override void Starts(GameManager gm,StateManager sm)
    {
        _gameManager = gm;
        _stateManager = sm;
        _slider = _stateManager.LetterSlider;
        _holder = _slider.LeterT;
        _left = _slider.LeftT;
        _right = _slider.RightT;
        _side = _slider.ClickSide;
        _slider.enabled = false;
        
        if (_side == Side.Left)
        {
            _direction = 1;
            _isleft = true;
        }
        else if (_side == Side.Right)
        {
            _direction = -1;
            _isleft = false;
        }

        _stateManager.grider.enabled = true;
        
        gm.DeleteAnimation();
        _stateManager.LetterSlider.EnableMidleSprite();
    }

    public override void Updates()
    {
        var delta = Speed * Time.deltaTime;
        var moveD = _direction*_moveDirection*delta;

        var scaleD = _scaleDirection * delta;


        // Fixed-size steps can overshoot, so the last frame may carry positions and scales past
        // their slots; Ends corrects this by snapping.
        _holder[0].position += moveD;
        _holder[1].position += moveD;
        _holder[2].position += moveD;
            
        _left.position += moveD;
        _right.position += moveD;


        if (_isleft)
        {
            // On a left click the left letter grows into the centre and the right letter shrinks.
            _holder[0].localScale +=scaleD;
           
            _holder[2].localScale -= scaleD;

        }
        else
        {
            _holder[0].localScale -=scaleD;
            
            _holder[2].localScale +=scaleD;


        }
        
        _holder[1].localScale-=scaleD;

        // Example at Speed 5 and 60 frames per second: each frame moves 0.55 units, so the middle
        // reaches 6.6 after about 12 frames.
        if (Mathf.Abs(_holder[1].position.x) >= 6.6f)
        {
            _gameManager.SetState(WaitingState);
        }
            
    }

    public override void Ends()
    {
        // Exact slots and scales are set here, discarding any overshoot from Updates.
        if (_side == Side.Left)
        {
            _holder[0].position = _zeroP;
            _holder[1].position = _rightP;
            _holder[2].position = _rightmostP;
            
            _left.position = _leftP;
            _right.position = _leftmostP;

            _holder[1].localScale = _minScale;
            _holder[0].localScale = _maxScale;
            _holder[2].localScale = _minScale;
            // The index steps down one; at 0 it wraps to 32 when IsDemoFest is set.
            if (_gameManager.CurrentLetterIndex == 0)
            {
                if (_gameManager.IsDemoFest)
                {
                    _gameManager.CurrentLetterIndex = 32;
                }
                else
                    _gameManager.CurrentLetterIndex--;
            }
            else
            {
                _gameManager.CurrentLetterIndex--;
            }
            
            // This is the same reorder as in TrasitionState; it must match the slots just
            // assigned.
            _slider.SwapsList(2,1);
            _slider.SwapsList(1,0);
            
            _slider.ReplaceLeft();
            _slider.Swaps();
            
        }
        else if(_side == Side.Right)
        {
          
            _holder[0].position = _leftmostP;
            _holder[1].position = _leftP;
            _holder[2].position = _zeroP;

            _left.position = _rightmostP;
            _right.position = _rightP;
            
            _holder[1].localScale = _minScale;
            _holder[2].localScale = _maxScale;
            _holder[0].localScale = _minScale;

            // The index steps up one; at 32 it wraps to 0 when IsDemoFest is set.
            if (_gameManager.CurrentLetterIndex == 32)
            {
                if (_gameManager.IsDemoFest)
                    _gameManager.CurrentLetterIndex = 0;
                    else 
                        _gameManager.CurrentLetterIndex++;
            }
            else
            {
                _gameManager.CurrentLetterIndex++;
            }
            _slider.SwapsList(0,1);
            _slider.SwapsList(1,2);
           
            
            _slider.ReplaceRight();
            _slider.Swaps();
        }

        _stateManager.grider.enabled = true;
        // The updated index is passed in, so this call must follow the index change.
        _gameManager.LoadSideLertters(_gameManager.CurrentLetterIndex);
        _slider.enabled = true;
    }
    
}
