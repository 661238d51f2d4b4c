using UnityEngine;

/// <summary>
/// Runs one State at a time and puts the letters on the slider's cards.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    /// <summary>
    /// The scene starts in the Dumy state, which hands over to StartState.
    /// </summary>
    public State CurrentState;
    public State StartState;
    public State PauseState;
    public Letter[] Letters;
    public int CurrentLetterIndex;
    public bool IsDemoFest;
    public bool IsUsingNormalTransform;

    [SerializeField] private StateManager _stateManager;
    private GameObject _animation;

    public Letter CurrentLoadedLetter
    {
        get { return Letters[CurrentLetterIndex]; }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        LoadNewLetter(CurrentLetterIndex);
        CurrentState.Starts(this, _stateManager);
    }

    private void Update()
    {
        CurrentState.Updates();
    }

    /// <summary>
    /// The new state is current before its Starts runs, because a state may set another from there.
    /// </summary>
    public void SetState(State state)
    {
        CurrentState.Ends();
        _stateManager.PreviuseState = CurrentState;
        CurrentState = state;
        CurrentState.Starts(this, _stateManager);
    }

    public void LoadNewLetter(int index)
    {
        CurrentLetterIndex = index;
        LoadLetterOnCard(_stateManager.LetterSlider.LeterT[1], index);
        LoadSideLertters(index);
    }

    /// <summary>
    /// The off-screen spares get their letters too, so a card that slides in already shows one.
    /// </summary>
    public void LoadSideLertters(int index)
    {
        var slider = _stateManager.LetterSlider;
        LoadLetterOnCard(slider.LeterT[0], index - 1);
        LoadLetterOnCard(slider.LeterT[2], index + 1);
        LoadLetterOnCard(slider.LeftT, index - 2);
        LoadLetterOnCard(slider.RightT, index + 2);
    }

    private void LoadLetterOnCard(Transform card, int index)
    {
        // In demo mode the letters wrap around; otherwise a card past either end stays empty.
        if (IsDemoFest)
            index = (index + Letters.Length) % Letters.Length;
        var isInRange = index >= 0 && index < Letters.Length;
        card.GetComponent<SpriteRenderer>().sprite = isInRange ? Letters[index].Sprite : null;
    }

    public GameObject MyInstansiate(GameObject prefab, Transform parent)
    {
        _animation = Instantiate(prefab, parent);
        return _animation;
    }

    public void DeleteAnimation()
    {
        if (_animation != null)
            Destroy(_animation);
    }

    /// <summary>
    /// After the last letter the game goes back to the start state, unless the demo wraps to the first.
    /// </summary>
    public void LoadOnSucsess()
    {
        if (CurrentLetterIndex + 1 >= Letters.Length && !IsDemoFest)
        {
            SetState(StartState);
            return;
        }

        LoadNewLetter((CurrentLetterIndex + 1) % Letters.Length);
        SetState(_stateManager.WaitingState);
    }

    /// <summary>
    /// The pause button: pauses, or when paused goes back to the state it paused.
    /// </summary>
    public void PauseButton()
    {
        if (CurrentState == PauseState)
            SetState(_stateManager.PreviuseState);
        else
            SetState(PauseState);
    }
}
