/*
 * Base ScriptableObject for every game state: Starts on entry with both managers, Updates while
 * active, Ends on exit.
 */
using UnityEngine;

[System.Serializable]
public abstract class State : ScriptableObject
{
    public abstract void Starts(GameManager gm,StateManager sm);
    public abstract void Updates();
    public abstract void Ends();
    

}
