/*
 * Holds Inspector-assigned references to the camera, letter UI, slider, pause button, audio, about
 * canvas, particles, tutorial animation and the waiting, drawing and BustiState states; it
 * declares no methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateManager : MonoBehaviour
{
    public State PreviuseState;
    public Camera _mainCamera;
    public GameObject LetterPanel;
    public GameObject AnimationHolder;
    public GameObject SliderGameObject;
    public Slider LetterSlider;
    public Image PauseButton;
    public AudioManager AudioManager;
    public GameObject AboutCanvase;
    public State WaitingState;
    public State DrawingState;
    public State BustiState;
    public ParticleSystem BushtebiParticle;
    public Grider grider;
    public Animation TuitorialAnimation;
    public GameObject Hand;
}
