/*
 * Animates a one-step slide of the letter carousel toward the side chosen in Slider, then commits
 * the new order. Starts caches the slider's transforms, disables the slider and grider, takes the
 * target centre height from the incoming letter's Yposition and clears any animation. Updates
 * moves every transform toward fixed slots with Vector3.MoveTowards, growing the incoming letter
 * and shrinking the others while fading audio. Once the old middle letter reaches x ±6.6 it
 * switches to WaitingState. Ends snaps everything to its slot, shifts CurrentLetterIndex with demo
 * wrap, reorders the slider's transforms and loads the side letters.
 */
using UnityEngine;


[CreateAssetMenu(menuName = "Translating state")]
public class TrasitionState : State
{
    public float Speed = 5f;
    /// <summary>
    /// Scale units per second; at 5, shrinking from 1 to 0.4 takes 0.12 seconds.
    /// </summary>
    public float ScaleSpeed = 5f;
    public State WaitingState;
    
    private GameManager _gameManager;
    private StateManager _stateManager;
    private Slider _slider;
    
    /// <summary>
    /// This is the same array object as Slider.LeterT, so reordering done through the slider is
    /// seen here.
    /// </summary>
    private Transform[] _holder;
    
   
    private Transform _left;
    private Transform _right;
    private Side _side;

  

   

    /// <summary>
    /// It is not readonly because Starts overwrites its y with the incoming letter's Yposition.
    /// </summary>
    private Vector3 _zeroP = new Vector3(0f,0f,0.5f);
    /// <summary>
    /// The slots are 6.6 units apart: centre, one step to each side and two steps to each side.
    /// </summary>
    private readonly Vector3 _leftP = new Vector3(-6.6f,0f,0.5f);
    private readonly Vector3 _rightP = new Vector3(6.6f,0f,0.5f);
    private readonly Vector3 _leftmostP = new Vector3(-13.2f,0f,5f);
    private readonly Vector3 _rightmostP = new Vector3(13.2f,0f,0.5f);
    
    private readonly Vector3 _minScale = new Vector3(.4f,.4f,.4f);
    private readonly Vector3 _maxScale = new Vector3(1f,1f,1f);
    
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
            _isleft = true;
            // Moving left brings in the previous letter. Example: at index 5 the height is
            // Letters[4].Yposition; at index 0 it is Letters[32] only when IsDemoFest is set.
            int i = _gameManager.CurrentLetterIndex - 1;
            if(i >= 0)
                _zeroP.y = _gameManager.Letters[i].Yposition;
            else if(_gameManager.IsDemoFest)
                    _zeroP.y = _gameManager.Letters[32].Yposition;
            
            
            
        }
        else if (_side == Side.Right)
        {
            _isleft = false;
            int i = _gameManager.CurrentLetterIndex + 1;
            if(i <= 32)
                _zeroP.y = _gameManager.Letters[i].Yposition;
            else if(_gameManager.IsDemoFest)
                _zeroP.y =  _gameManager.Letters[0].Yposition;
        }

        _stateManager.grider.enabled = false;
        
        // Asks the GameManager to delete the current animation, and shows the middle sprite that
        // AnimationState may have hidden.
        gm.DeleteAnimation();
        _stateManager.LetterSlider.EnableMidleSprite();
    }

    public override void Updates()
    {
        // FadeOut is called on every frame of the slide.
        _stateManager.AudioManager.FadeOut();
        var deltaSpeed = Speed * Time.deltaTime;
        var deltaScale = ScaleSpeed * Time.deltaTime;
        
        if (_isleft)
        {
           
            // On a left click everything shifts one slot right: holder[0] moves to the centre and
            // grows, holder[1] goes right, holder[2] leaves to the far right, and the left spare
            // enters the left slot.
            _holder[0].position = Vector3.MoveTowards(_holder[0].position, _zeroP, deltaSpeed);
            _holder[1].position = Vector3.MoveTowards(_holder[1].position, _rightP, deltaSpeed);
            _holder[2].position = Vector3.MoveTowards(_holder[2].position, _rightmostP, deltaSpeed);
            
            _left.position = Vector3.MoveTowards(_left.position, _leftP, deltaSpeed);
            _right.position = Vector3.MoveTowards(_right.position, _rightmostP, deltaSpeed);

            _holder[0].localScale = Vector3.MoveTowards( _holder[0].localScale,_maxScale,deltaScale);
            _holder[2].localScale = Vector3.MoveTowards( _holder[2].localScale,_minScale,deltaScale);

        }
        else
        {
            
            // On a right click everything shifts one slot left: holder[2] moves to the centre and
            // grows, holder[0] leaves to the far left, and the right spare enters the right slot.
            _holder[0].position = Vector3.MoveTowards(_holder[0].position, _leftmostP, deltaSpeed);
            _holder[1].position = Vector3.MoveTowards(_holder[1].position, _leftP, deltaSpeed);
            _holder[2].position = Vector3.MoveTowards(_holder[2].position, _zeroP, deltaSpeed);
            
            _left.position = Vector3.MoveTowards(_left.position, _leftmostP, deltaSpeed);
            _right.position = Vector3.MoveTowards(_right.position, _rightP, deltaSpeed);

            _holder[0].localScale = Vector3.MoveTowards( _holder[0].localScale,_minScale,deltaScale);
            _holder[2].localScale = Vector3.MoveTowards( _holder[2].localScale,_maxScale,deltaScale);
        }
        
        _holder[1].localScale = Vector3.MoveTowards(_holder[1].localScale, _minScale, deltaScale);

        // MoveTowards stops exactly on 6.6, so this test fires on arrival. Example: at Speed 5 the
        // old middle covers 6.6 units in 1.32 seconds.
        if (Mathf.Abs(_holder[1].position.x) >= 6.6f)
        {
            _gameManager.SetState(WaitingState);
        }
            
    }

    public override void Ends()
    {
        if (_side == Side.Left)
        {
            // Every transform is snapped to its slot, since the others may not have arrived when
            // holder[1] did; holder[0] also has to travel the y offset to _zeroP.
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
            
            // If each SwapsList call exchanges two entries, [a, b, c] becomes [a, c, b] and then
            // [c, a, b]. ReplaceLeft and Swaps then work on that order, so this sequence must stay
            // as it is.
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

            // If each call exchanges two entries, [a, b, c] becomes [b, a, c] and then [b, c, a],
            // mirroring the left branch before ReplaceRight.
            _slider.SwapsList(0,1);
            _slider.SwapsList(1,2);
           
            
            _slider.ReplaceRight();
            _slider.Swaps();
        }

        _stateManager.grider.enabled = true;
        // The updated index is passed in, so this call must come after the index change above.
        _gameManager.LoadSideLertters(_gameManager.CurrentLetterIndex);
        // Re-enabling the slider lets the next edge click start another move.
        _slider.enabled = true;
    }
    
}
