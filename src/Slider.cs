/*
 * Turns mouse presses on the screen edges into letter transitions, and holds the three letter
 * transforms and the left and right spare transforms that the transition states move. A press
 * right of x 5 or left of x -5, below y 3.3, marks a side. On release it sets the GameManager's
 * state to the transition picked in Awake. A move past either end of the 0 to 32 index range is
 * refused unless IsDemoFest is set. The swap and replace helpers let the transition states reorder
 * these transforms after a move.
 */
using UnityEngine;

public enum Side
{
   Left,Right
}

public class Slider : MonoBehaviour
{
    [SerializeField] private Camera _mainCamera;
    [SerializeField] private GameManager _gameManager;
    [SerializeField]private State _trasitionState;
    [SerializeField]private State _trasitionStateNormal;
    /// <summary>
    /// Awake fills this with _trasitionStateNormal or _trasitionState depending on the
    /// GameManager's IsUsingNormalTransform.
    /// </summary>
    [HideInInspector]public State TransitonState;
    [HideInInspector] public Side ClickSide;

    /// <summary>
    /// The transition states use slot 0 as left, 1 as middle and 2 as right.
    /// </summary>
    public Transform[] LeterT;
    public Transform LeftT, RightT;
    /// <summary>
    /// This is set on press only for a valid edge click; the state change waits for the release.
    /// </summary>
    private bool _isClicked;
  
  
    

    private void Awake()
    {
        if (_gameManager.IsUsingNormalTransform)
            TransitonState = _trasitionStateNormal;
        else
            TransitonState = _trasitionState;
     
    }


    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _isClicked = false;
            Vector2 clickPoint = _mainCamera.ScreenToWorldPoint(Input.mousePosition);
            int CurrentIndex = _gameManager.CurrentLetterIndex;
            if (clickPoint.x > 5f&&clickPoint.y<3.3)
            {
                // The wrap to 0 only lets the check pass; the index itself is changed later by the
                // transition state's Ends. Example: at index 32 a right click is refused unless
                // IsDemoFest.
                if (_gameManager.IsDemoFest && CurrentIndex + 1 >= 33)
                {
                    CurrentIndex = 0;
                }

                else if (CurrentIndex + 1 >= 33)
                {
                    return;
                }

                _isClicked = true;
                ClickSide = Side.Right;
                

            }
            else if (clickPoint.x < -5f&&clickPoint.y<3.3)
            {
            
                // This mirrors the right edge: at index 0 a left click is refused unless
                // IsDemoFest, in which case it passes.
                if (_gameManager.IsDemoFest && CurrentIndex - 1 < 0)
                {
                    CurrentIndex = 32;
                }
                else if (CurrentIndex - 1 < 0)
                {
                    return;
                }
               
                
                _isClicked = true;
                ClickSide = Side.Left;
            
                
            }
        }

        // A release after a valid press starts the transition. The flag is cleared either way, so
        // a release without a matching press does nothing.
        if (Input.GetMouseButtonUp(0))
        {
            if (_isClicked)
            {
                _gameManager.SetState(TransitonState);
            }

            _isClicked = false;
        }
        
    }

    public void Swaps()
    {
        GenericExtension.Swap(ref LeftT, ref RightT);
    }
    
    public void SwapsList(int a, int b)
    {
        GenericExtension.SwapList(LeterT, a, b);
    }
    public void ReplaceRight()
    {
        GenericExtension.Replace(LeterT, ref RightT, 2);
    }
    public void ReplaceLeft()
    {
        GenericExtension.Replace(LeterT, ref LeftT, 0);
    }

    /// <summary>
    /// Slot 1 is the middle letter; AnimationState hides its sprite while the animation plays.
    /// </summary>
    public void DisableMidleSprite()
    {
        LeterT[1].GetComponent<SpriteRenderer>().enabled = false;
    }

    public void EnableMidleSprite()
    {
        LeterT[1].GetComponent<SpriteRenderer>().enabled = true;
    }
}
