/*
 * On entry it immediately forwards to the GameManager's StartState; it has no per-frame or exit
 * work.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Dumy state")]
public class DumyState : State
{
    private GameManager _gameManager;
    public override void Starts(GameManager gm, StateManager sm)
    {
        _gameManager = gm;
        _gameManager.SetState(_gameManager.StartState);
    }

    public override void Updates()
    {
      
    
}

    public override void Ends()
    {
        
    }
}
