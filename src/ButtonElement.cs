/*
 * Button callback that loads the letter at the given index, then puts the shared GameManager into
 * WaitingState.
 */
using UnityEngine;



public class ButtonElement : MonoBehaviour
{

    public State WaitingState;

    public void CallIndex(int index)
    {
        GameManager.Instance.LoadNewLetter(index);


        GameManager.Instance.SetState(WaitingState);
    }


}
