/*
 * Plays the BushtebiParticle effect with the grider disabled, and calls the GameManager's
 * LoadOnSucsess once the effect is no longer playing. Ends stops and hides the particles and
 * re-enables the grider.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Bustebi State")]
public class BushtebiState : State
{

    private StateManager _stateManager;
    private GameManager _gameManager;
    public ParticleSystem system;
    
    public override void Starts(GameManager gm, StateManager sm)
    {
        _stateManager = sm;
        _gameManager = gm;
        system = _stateManager.BushtebiParticle;
        _stateManager.grider.enabled = false;
        system.gameObject.SetActive(true);
        system.Play();

    }

    public override void Updates()
    {
        // The state checks isPlaying on every Updates call rather than waiting for a callback.
        if (!system.isPlaying)
        {
            _gameManager.LoadOnSucsess();
        }
    }

    public override void Ends()
    {
        _stateManager.grider.enabled = true;

        system.Stop();
        system.gameObject.SetActive(false);
    }
}
