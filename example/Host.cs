/*
 * Builds the scene by hand and fills private serialized fields through reflection, then runs one
 * frame so that the active objects have woken and started before the first command arrives. Run
 * splits a command line, parses every word after the verb as a number, and rejects the line unless
 * the count of numbers fits the verb. The mouse commands set EngineLoop's mouse and run frames,
 * while the other verbs call the game's methods directly, with no frame in between. Report runs
 * after every frame and every command and compares the current and previous states with the pair
 * it printed last, so each change is printed once, stamped with the time it was seen.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the Unity engine's part and no more: builds what the scene would hold, wired as the Inspector
/// would, runs frames of 1/30 s with the mouse and buttons that the commands give (in world units),
/// prints each state change as it happens and, on "look", what the screen would show.
/// </summary>
public class Host
{
    public const float FrameTime = 1f / 30f;

    public readonly GameManager GameManager;
    public readonly StateManager StateManager;
    public readonly AboutState About;
    private readonly ButtonElement _letterButton;
    private readonly ChangeBetveenToScenes _sceneChanger;
    private readonly TextWriter _out;
    private State _shownState, _shownPrevious;

    public Host(TextWriter output, bool isDemoFest, bool isUsingNormalTransform)
    {
        _out = output;
        // This must come before any GameObject is made, because it clears the engine's list of
        // objects; objects created earlier would otherwise keep being woken and updated.
        EngineLoop.Reset();
        var prefabs = new GameObject("Prefabs");
        // Frame wakes and updates only objects that are active in the hierarchy, so the templates
        // put under this object (the letter animations and the Line) stay idle.
        prefabs.SetActive(false);

        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        // The camera sits 10 units in front of the plane z = 0. WorldToScreenPoint therefore gives
        // a depth of 10, and ScreenToWorldPoint adds it back, so the result lands on z = 0 again.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        GameManager = new GameObject("GameManager").AddComponent<GameManager>();
        StateManager = new GameObject("StateManager").AddComponent<StateManager>();

        var waiting = Asset<WaitingState>("Waiting");
        var animation = Asset<AnimationState>("Animation");
        var drawing = Asset<DrawingState>("Drawing");
        var pause = Asset<PauseState>("Pause");
        var trasition = Asset<TrasitionState>("Trasition");
        var trasitionNormal = Asset<TrasitionStateNormal>("TrasitionNormal");
        About = Asset<AboutState>("About");
        waiting.WatingTime = 1f;
        waiting.AnimationState = animation;
        animation.DrawingState = drawing;
        trasition.WaitingState = waiting;
        trasitionNormal.WaitingState = waiting;
        pause.Pausedimage = new Sprite { name = "paused" };
        pause.PlayingImage = new Sprite { name = "playing" };

        GameManager.CurrentState = Asset<DumyState>("Dumy");
        GameManager.StartState = Asset<LobyState>("Loby");
        GameManager.PauseState = pause;
        GameManager.IsDemoFest = isDemoFest;
        GameManager.IsUsingNormalTransform = isUsingNormalTransform;
        // This gives 33 letters, indices 0 to 32, each with its placeholder art built by
        // MakeLetter.
        GameManager.Letters = Enumerable.Range(0, 33).Select(i => MakeLetter(i, prefabs.transform)).ToArray();
        // GetField returns null for a name that does not exist, so a misspelt field throws a
        // NullReferenceException here rather than being skipped quietly.
        SetField(GameManager, "_stateManager", StateManager);

        var sliderObject = new GameObject("Slider");
        var slider = sliderObject.AddComponent<Slider>();
        // The centre card sits at x 0 with scale 1, its neighbours at ±6.6 with scale 0.4, and the
        // spares at ±13.2. LeftT alone is given z 5; the others keep the default 0.5.
        slider.LeterT = new[] { Card(sliderObject, -6.6f, .4f), Card(sliderObject, 0f, 1f), Card(sliderObject, 6.6f, .4f) };
        slider.LeftT = Card(sliderObject, -13.2f, .4f, 5f);
        slider.RightT = Card(sliderObject, 13.2f, .4f);
        SetField(slider, "_mainCamera", camera);
        SetField(slider, "_gameManager", GameManager);
        SetField(slider, "_trasitionState", trasition);
        SetField(slider, "_trasitionStateNormal", trasitionNormal);

        var letterPanel = new GameObject("LetterPanel");
        _letterButton = letterPanel.AddComponent<ButtonElement>();
        _letterButton.WaitingState = waiting;
        var audioObject = new GameObject("AudioManager");
        audioObject.AddComponent<AudioSource>();
        var line = new GameObject("Line");
        line.transform.parent = prefabs.transform;
        line.AddComponent<LineRenderer>();
        var griderObject = new GameObject("Grider");
        var trailFollow = griderObject.AddComponent<TrailFollow>();
        trailFollow.Line = line;
        var grider = griderObject.AddComponent<Grider>();
        // Frame skips disabled behaviours, so Grider's Update does not run until the game enables
        // it.
        grider.enabled = false;
        SetField(grider, "_trailFollow", trailFollow);
        SetField(grider, "_mainCamera", camera);
        SetField(grider, "_stateManager", StateManager);
        var hand = new GameObject("Hand");
        hand.SetActive(false);

        StateManager._mainCamera = camera;
        StateManager.LetterPanel = letterPanel;
        StateManager.AnimationHolder = new GameObject("AnimationHolder");
        StateManager.SliderGameObject = sliderObject;
        StateManager.LetterSlider = slider;
        StateManager.PauseButton = new GameObject("PauseButton").AddComponent<Image>();
        StateManager.PauseButton.sprite = pause.PlayingImage;
        StateManager.AudioManager = audioObject.AddComponent<AudioManager>();
        StateManager.AboutCanvase = new GameObject("AboutCanvase");
        StateManager.AboutCanvase.SetActive(false);
        StateManager.WaitingState = waiting;
        StateManager.DrawingState = drawing;
        StateManager.BustiState = Asset<BushtebiState>("Bushtebi");
        StateManager.BushtebiParticle = new GameObject("Bushtebi").AddComponent<ParticleSystem>();
        StateManager.BushtebiParticle.duration = 2f;
        StateManager.BushtebiParticle.gameObject.SetActive(false);
        StateManager.grider = grider;
        StateManager.TuitorialAnimation = hand.AddComponent<Animation>();
        StateManager.Hand = hand;
        _sceneChanger = new GameObject("ChangeBetveenToScenes").AddComponent<ChangeBetveenToScenes>();

        // In this first frame, GameManager.Start loads letter 0 and starts the Dumy state. Report
        // then prints the starting states, because nothing has been shown yet.
        Frames(1);
    }

    /// <summary>Blank placeholder art: ა..ჰ, an animation for each letter but every fourth.</summary>
    private static Letter MakeLetter(int index, Transform prefabs)
    {
        // Index 0 gives U+10D0 and index 32 gives U+10F0.
        var name = ((char)(0x10D0 + index)).ToString();
        var letter = ScriptableObject.CreateInstance<Letter>();
        letter.name = name;
        letter.Sprite = new Sprite { name = name };
        letter.AudioClip = new AudioClip { name = name };
        letter.TuitorialAnimation = new AnimationClip { name = name + " tutorial", length = 1f };
        // Yposition cycles by index: index 0 gives 0, index 1 gives 0.5, index 2 gives -0.5, and
        // index 4 gives 0.5 again.
        letter.Yposition = new[] { 0f, .5f, -.5f }[index % 3];
        // The four corners of a 2 × 2 square around the centre card. Grider marks one when the
        // mouse comes within its Radius of that corner.
        letter.TracePoints = new[] { new Vector2(-1f, 1f), new Vector2(-1f, -1f), new Vector2(1f, 1f), new Vector2(1f, -1f) };
        // Letters 3, 7, 11, … 31 (eight of the 33) get no animation, so their Animation field
        // stays null.
        if (index % 4 != 3)
        {
            var prefab = new GameObject(name + " animation");
            prefab.transform.parent = prefabs;
            // This clip lasts 2 s, and the stub's Animation stops it after 2 s of enabled play.
            prefab.AddComponent<Animation>().clip = new AnimationClip { name = name, length = 2f, legacy = true };
            prefab.AddComponent<AnimationController>();
            letter.Animation = prefab;
        }
        return letter;
    }

    private static T Asset<T>(string name) where T : State, new()
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    private static Transform Card(GameObject slider, float x, float scale, float z = .5f)
    {
        var card = new GameObject("Card");
        card.AddComponent<SpriteRenderer>();
        card.transform.parent = slider.transform;
        card.transform.position = new Vector3(x, 0f, z);
        card.transform.localScale = new Vector3(scale, scale, scale);
        return card.transform;
    }

    private static void SetField(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    public void Run(string command)
    {
        // Repeated spaces are dropped, so "click  1  2" works. A blank line has no words, and the
        // null verb check below returns before any parsing matters.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] n;
        try
        {
            // A single word that is not a number sets n to null, and the check below rejects the
            // whole line, even for a verb that takes no numbers, such as "look x".
            n = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        }
        catch (FormatException)
        {
            n = null;
        }

        var verb = words.FirstOrDefault();
        if (verb == null)
            return;
        // wait, letter and scene take one number, click takes two, and every other verb takes
        // none. An unknown verb with no numbers therefore passes this check and reaches the
        // default case.
        var arguments = new[] { "wait", "letter", "scene" }.Contains(verb) ? 1 : new[] { "click", "drag" }.Contains(verb) ? 2 : 0;
        // drag needs an even count of at least two, one pair per point: "drag 0 0 1 1" visits two
        // points. click is a drag with exactly one point.
        var isWellFormed = n != null && (verb == "drag" ? n.Length >= 2 && n.Length % 2 == 0 : n.Length == arguments);
        if (!isWellFormed)
        {
            _out.WriteLine("unknown command: " + command);
            return;
        }

        switch (verb)
        {
            case "wait":
                // Seconds are rounded to whole frames: "wait 1" runs 30 frames, "wait 0.01" rounds
                // to 0 frames, and a negative wait runs none.
                Frames((int)Math.Round(n[0] / FrameTime));
                break;
            case "click":
            case "drag":
                // The button counts as held from the frame at the first point, so Input reports
                // the press in that frame.
                EngineLoop.MouseHeld = true;
                for (int i = 0; i < n.Length; i += 2)
                {
                    // World units become screen pixels. With orthographicSize 5 and a height of
                    // 1080, one unit is 108 px, so world (1, 0) becomes screen (1068, 540).
                    EngineLoop.MousePosition = StateManager._mainCamera.WorldToScreenPoint(new Vector3(n[i], n[i + 1], 0f));
                    Frames(1);
                }
                // The release needs a frame of its own, still at the last point, so that
                // GetMouseButtonUp is true in exactly one frame.
                EngineLoop.MouseHeld = false;
                Frames(1);
                break;
            // The number is truncated, so 2.7 picks letter 2. An index outside the letters fails
            // the guard and falls through to the default message.
            case "letter" when n[0] >= 0 && n[0] < GameManager.Letters.Length:
                _letterButton.CallIndex((int)n[0]);
                break;
            // about only works while the about canvas is hidden, and back only while it is shown;
            // otherwise the command reaches the default message.
            case "about" when !StateManager.AboutCanvase.activeSelf:
                GameManager.SetState(About);
                break;
            case "back" when StateManager.AboutCanvase.activeSelf:
                About.setPrevuseState();
                break;
            case "pause":
                GameManager.PauseButton();
                break;
            case "scene":
                _sceneChanger.Change((int)n[0]);
                break;
            case "look":
                Look();
                break;
            default:
                _out.WriteLine("unknown command, or no such button on screen: " + command);
                break;
        }
        // Commands such as letter, about and pause change state without running a frame, so Report
        // must also run here.
        Report();
    }

    private void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineLoop.Frame(FrameTime);
            // Reporting after each frame stamps every change with the time of the frame in which
            // it happened.
            Report();
        }
    }

    /// <summary>Prints the state that has become current, and the one passed through on the way.</summary>
    private void Report()
    {
        var current = GameManager.CurrentState;
        var previous = StateManager.PreviuseState;
        if (current == _shownState && previous == _shownPrevious)
            return;
        // A previous state is printed only if it was never shown as current, which means it was
        // entered and left within one step. For example, in the first frame Dumy hands over to
        // Loby, so Dumy is printed and then Loby.
        if (previous != null && previous != _shownState)
            _out.WriteLine($"{Time.time,7:0.00}s  {previous.name}");
        _out.WriteLine($"{Time.time,7:0.00}s  {current.name}  letter {Letter()}");
        _shownState = current;
        _shownPrevious = previous;
    }

    private string Letter()
    {
        return GameManager.CurrentLetterIndex + " " + GameManager.CurrentLoadedLetter.name;
    }

    private void Look()
    {
        var slider = StateManager.LetterSlider;
        // Cards are listed as LeftT, LeterT[0..2], then RightT. A card with no sprite shows "-".
        var cards = new[] { slider.LeftT }.Concat(slider.LeterT).Append(slider.RightT)
            .Select(card => card.GetComponent<SpriteRenderer>().sprite?.name ?? "-");
        // The centre counts as on only if its renderer is enabled and its object is active in the
        // hierarchy.
        var centre = slider.LeterT[1].GetComponent<SpriteRenderer>().enabled && slider.LeterT[1].gameObject.activeInHierarchy;
        var animations = UnityEngine.Object.FindObjectsOfType<AnimationController>().Select(controller =>
        {
            var animation = controller.GetComponent<Animation>();
            // A clip that is not playing is "ended". A playing clip is "playing" while its
            // Animation is enabled and "paused" once PauseAnimation has disabled it.
            return controller.gameObject.name + (animation.isPlaying ? animation.enabled ? " playing" : " paused" : " ended");
        });
        var lines = UnityEngine.Object.FindObjectsOfType<LineRenderer>().Select(line => line.positionCount);
        var audio = StateManager.AudioManager.GetComponent<AudioSource>();
        _out.WriteLine($"  state: {GameManager.CurrentState.name} (previous: {StateManager.PreviuseState?.name ?? "-"})");
        _out.WriteLine($"  letter: {Letter()}");
        _out.WriteLine($"  cards: {string.Join(" | ", cards)}  (spare, left, centre, right, spare); centre {OnOff(centre)}");
        _out.WriteLine($"  on screen: letter panel {OnOff(StateManager.LetterPanel.activeSelf)}, slider {OnOff(StateManager.SliderGameObject.activeSelf)}, " +
                       $"animation holder {OnOff(StateManager.AnimationHolder.activeSelf)}, about {OnOff(StateManager.AboutCanvase.activeSelf)}");
        _out.WriteLine($"  animation: {(animations.Any() ? string.Join(", ", animations) : "none")}");
        _out.WriteLine($"  hand: {OnOff(StateManager.Hand.activeSelf)}{(StateManager.TuitorialAnimation.isPlaying ? ", tutorial playing" : "")}");
        _out.WriteLine($"  lines: {string.Join(" and ", lines)} points; tracing {OnOff(StateManager.grider.enabled)}; slider clicks {OnOff(slider.enabled)}");
        _out.WriteLine($"  bubbles: {(StateManager.BushtebiParticle.isPlaying ? "playing" : "off")}");
        _out.WriteLine($"  audio: {audio.clip?.name ?? "-"}, {(audio.isPlaying ? "playing" : "stopped")}, volume {audio.volume:0.00}");
        // "none" is shown until some code calls SceneManager.LoadScene.
        _out.WriteLine($"  pause button: {StateManager.PauseButton.sprite.name}; scene asked for: {SceneManager.LoadedScene?.ToString() ?? "none"}");
    }

    private static string OnOff(bool isOn)
    {
        return isOn ? "on" : "off";
    }
}
