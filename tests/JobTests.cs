/*
 * Drives the game end to end through a Host built for each test. Each test feeds it
 * semicolon-separated commands such as letter, wait, click, drag, pause, about, back and scene,
 * then checks state names, card sprites, line renderers, audio and panels. A later host.Run in the
 * same test continues from the same scene and clock. Expected letters are rebuilt from an index by
 * Letter, and the card sprite names must match them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test builds the scene through the host and plays it with the host's own commands. The engine's
/// state is static, so these run one at a time in this one class.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Output is discarded through TextWriter.Null. An empty string still splits into one empty
    /// command, so Start_HandsOverFromDumyToTheLobby runs a single empty command.
    /// </summary>
    private static Host Play(string commands, bool isDemoFest = false, bool isUsingNormalTransform = false)
    {
        var host = new Host(TextWriter.Null, isDemoFest, isUsingNormalTransform);
        foreach (var command in commands.Split(';'))
            host.Run(command);
        return host;
    }

    private static string StateOf(Host host) => host.GameManager.CurrentState.name;

    private static string SpriteOf(Transform card) => card.GetComponent<SpriteRenderer>().sprite?.name;

    /// <summary>
    /// Builds a one-character string from code point 0x10D0 plus the index, so index 5 gives
    /// 0x10D5. Card sprites are expected to carry these strings as their names.
    /// </summary>
    private static string Letter(int index) => ((char)(0x10D0 + index)).ToString();

    /// <summary>
    /// Gives the point count of every active line renderer, in the order the engine stub keeps its
    /// objects. The tests expect exactly two strokes here.
    /// </summary>
    private static int[] Lines() => UnityEngine.Object.FindObjectsOfType<LineRenderer>().Select(line => line.positionCount).ToArray();

    [Fact]
    public void Start_HandsOverFromDumyToTheLobby()
    {
        var host = Play("");

        Assert.Equal("Loby", StateOf(host));
        Assert.Equal("Dumy", host.StateManager.PreviuseState.name);
        Assert.True(host.StateManager.LetterPanel.activeSelf);
        Assert.False(host.StateManager.SliderGameObject.activeSelf);
        Assert.False(host.StateManager.AnimationHolder.activeSelf);
    }

    [Fact]
    public void LetterButton_LoadsTheLetterOnTheCardsAndWaits()
    {
        var host = Play("letter 5");
        var slider = host.StateManager.LetterSlider;

        Assert.Equal("Waiting", StateOf(host));
        Assert.Equal(new[] { Letter(4), Letter(5), Letter(6) }, slider.LeterT.Select(SpriteOf));
        Assert.Equal(Letter(3), SpriteOf(slider.LeftT));
        Assert.Equal(Letter(7), SpriteOf(slider.RightT));
    }

    [Fact]
    public void Waiting_FadesTheAudioThenStartsTheAnimationWithTheVolumeReset()
    {
        var host = Play("letter 5;wait 0.5");
        var audio = host.StateManager.AudioManager.GetComponent<AudioSource>();
        Assert.Equal("Waiting", StateOf(host));
        // Half a second in, the volume has faded from 1 into this band but the state has not moved
        // on. By 1.1 seconds the animation has begun and the volume is back at 1.
        Assert.InRange(audio.volume, 0.7f, 0.8f);

        host.Run("wait 0.6");
        Assert.Equal("Animation", StateOf(host));
        Assert.Equal(1f, audio.volume);
    }

    [Fact]
    public void Animation_PlaysUnderTheHolder_AndTwoClicksNearTheCentreSkipToDrawing()
    {
        var host = Play("letter 5;wait 1.2");
        var animation = Assert.Single(UnityEngine.Object.FindObjectsOfType<Animation>());
        Assert.Same(host.StateManager.AnimationHolder.transform, animation.transform.parent);
        Assert.True(animation.isPlaying);
        Assert.False(host.StateManager.LetterSlider.LeterT[1].GetComponent<SpriteRenderer>().enabled);
        Assert.True(host.StateManager.AudioManager.GetComponent<AudioSource>().isPlaying);

        // A click at height 4 is not counted, which is why a single click at the centre afterwards
        // still leaves the state in Animation.
        host.Run("click 0 4");
        host.Run("click 0 0");
        Assert.Equal("Animation", StateOf(host));
        host.Run("click 0 0");
        Assert.Equal("Drawing", StateOf(host));
        Assert.True(host.StateManager.LetterSlider.LeterT[1].GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void Animation_RunningToItsEndStartsDrawing()
    {
        var host = Play("letter 5;wait 1.1;wait 1.8");
        Assert.Equal("Animation", StateOf(host));

        host.Run("wait 0.2");
        Assert.Equal("Drawing", StateOf(host));
    }

    [Fact]
    public void LetterWithoutAnimation_GoesStraightToDrawingWithTracingOn()
    {
        var host = Play("letter 3;wait 1.2");

        Assert.Equal("Drawing", StateOf(host));
        Assert.True(host.StateManager.grider.enabled);
        // The tutorial animation is always present, so only animations other than it must be
        // absent.
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Animation>().Where(a => a != host.StateManager.TuitorialAnimation));
    }

    [Fact]
    public void Tutorial_ShowsTheHandAfterTheCountDown_ForThreePlays()
    {
        // Timings count from the end of the letter's 1.2-second wait. The hand is still hidden at
        // 2.7 seconds and shown by 2.9, still shown at 5.6 and gone by 6.0.
        var host = Play("letter 3;wait 1.2;wait 2.7");
        Assert.False(host.StateManager.Hand.activeSelf);

        host.Run("wait 0.2");
        Assert.True(host.StateManager.Hand.activeSelf);
        Assert.True(host.StateManager.TuitorialAnimation.isPlaying);
        host.Run("wait 2.7");
        Assert.True(host.StateManager.Hand.activeSelf);
        host.Run("wait 0.4");
        Assert.False(host.StateManager.Hand.activeSelf);
    }

    [Fact]
    public void Tutorial_EndsForGoodOnAClick()
    {
        var host = Play("letter 3;wait 1.2;wait 3.5;click 0 -4;wait 2");

        Assert.False(host.StateManager.Hand.activeSelf);
        Assert.False(host.StateManager.TuitorialAnimation.isPlaying);
    }

    [Fact]
    public void Tracing_EveryPointPassed_ShowsTheBubblesThenTheNextLetter()
    {
        // One stroke down the left column passes five points, so line zero holds five positions
        // and line one none.
        var host = Play("letter 3;wait 1.2;drag -1 1 -1 0.5 -1 0 -1 -0.5 -1 -1");
        Assert.Equal(new[] { 5, 0 }, Lines());

        // A stroke away from the letter after a successful one changes neither the lines nor the
        // state.
        host.Run("drag 3 3 3.5 3");
        Assert.Equal(new[] { 5, 0 }, Lines());
        Assert.Equal("Drawing", StateOf(host));

        // Passing the last points clears both lines at once and starts the particles. After 2.1
        // seconds the next letter, index 3 plus 1, is loaded and waiting.
        host.Run("drag 1 1 1 0 1 -1");
        Assert.Equal("Bushtebi", StateOf(host));
        Assert.True(host.StateManager.BushtebiParticle.isPlaying);
        Assert.Equal(new[] { 0, 0 }, Lines());

        host.Run("wait 2.1");
        Assert.Equal("Waiting", StateOf(host));
        Assert.Equal(4, host.GameManager.CurrentLetterIndex);
        Assert.Equal(Letter(4), SpriteOf(host.StateManager.LetterSlider.LeterT[1]));
    }

    [Fact]
    public void Tracing_AFirstStrokeThatPassesNoPointIsTakenBack_AndTheNextOneGoesOnLineZero()
    {
        // Because this first stroke passes nothing, line zero is left empty. The next stroke then
        // still lands on line zero rather than line one.
        var host = Play("letter 3;wait 1.2;drag 3 3 3.5 3");
        Assert.Equal(new[] { 0, 0 }, Lines());

        host.Run("drag -1 1 -1 0 -1 -1");
        Assert.Equal(new[] { 3, 0 }, Lines());
        host.Run("drag 1 1 1 0");
        Assert.Equal(new[] { 3, 2 }, Lines());
    }

    [Fact]
    public void LeavingDrawing_WipesTheStrokesAndThePointsPassed()
    {
        // Pausing clears the strokes. After resuming, tracing only the right column does not
        // finish the letter, so the left-column points passed earlier were forgotten too.
        var host = Play("letter 3;wait 1.2;drag -1 1 -1 0 -1 -1;pause");
        Assert.Equal(new[] { 0, 0 }, Lines());

        host.Run("pause");
        host.Run("drag 1 1 1 0 1 -1");
        Assert.Equal("Drawing", StateOf(host));
    }

    [Theory]
    [InlineData(false, "Loby", 32)]
    [InlineData(true, "Waiting", 0)]
    public void Success_OnTheLastLetter_GoesToTheLobbyOrWrapsInTheDemo(bool isDemoFest, string state, int index)
    {
        // Index 32 is the last letter. The two centre clicks skip its animation, and a single
        // zig-zag stroke passes every point.
        var host = Play("letter 32;wait 1.2;click 0 0;click 0 0;drag -1 1 -1 -1 1 1 1 -1;wait 2.1", isDemoFest);

        Assert.Equal(state, StateOf(host));
        Assert.Equal(index, host.GameManager.CurrentLetterIndex);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Slide_RightThenLeft_MovesOneLetterAndKeepsTheCardsInOrder(bool isUsingNormalTransform)
    {
        // A click at x 6 moves one letter forward and one at x -6 moves one back. The check runs
        // under both transform modes.
        var host = Play("letter 5;wait 0.5;click 6 0;wait 2", isUsingNormalTransform: isUsingNormalTransform);
        AssertCards(host, 6);
        host.Run("click -6 0");
        host.Run("wait 2");
        AssertCards(host, 5);
    }

    private static void AssertCards(Host host, int index)
    {
        var slider = host.StateManager.LetterSlider;
        // Orders the five cards as left, the three middle cards, then right, matching the expected
        // index-2 to index+2 letters.
        var cards = new[] { slider.LeftT }.Concat(slider.LeterT).Append(slider.RightT).ToArray();
        Assert.Equal(index, host.GameManager.CurrentLetterIndex);
        Assert.Equal(Enumerable.Range(index - 2, 5).Select(Letter), cards.Select(SpriteOf));
        // Cards sit 6.6 apart around zero, and the middle card is back at full scale once the
        // slide settles.
        Assert.Equal(new[] { -13.2f, -6.6f, 0f, 6.6f, 13.2f }, cards.Select(card => card.position.x));
        Assert.Equal(1f, slider.LeterT[1].localScale.x);
    }

    [Theory]
    [InlineData(false, "click 6 0", 32, 32)]
    [InlineData(true, "click 6 0", 32, 0)]
    [InlineData(false, "click -6 0", 0, 0)]
    [InlineData(true, "click -6 0", 0, 32)]
    public void Slide_PastAnEnd_IsIgnoredOrWrapsInTheDemo(bool isDemoFest, string click, int from, int to)
    {
        // Together the four cases show 33 letters, indices 0 to 32. Sliding past either end stays
        // put outside the demo and wraps to the other end in it.
        var host = Play($"letter {from};wait 0.5;{click};wait 2", isDemoFest);

        Assert.Equal(to, host.GameManager.CurrentLetterIndex);
        Assert.Equal(Letter(to), SpriteOf(host.StateManager.LetterSlider.LeterT[1]));
    }

    [Fact]
    public void About_PausesTheAnimation_AndBackReturnsToItWhereItWas()
    {
        var host = Play("letter 5;wait 1.5;about;wait 3");
        Assert.True(host.StateManager.AboutCanvase.activeSelf);
        Assert.False(host.StateManager.SliderGameObject.activeSelf);
        Assert.False(host.StateManager.AnimationHolder.activeSelf);
        Assert.False(host.StateManager.grider.enabled);

        host.Run("back");
        Assert.Equal("Animation", StateOf(host));
        Assert.False(host.StateManager.AboutCanvase.activeSelf);
        // The three seconds spent in About do not advance the animation. It still needs between
        // 1.3 and 1.6 seconds after back, the same remainder as an uninterrupted run 1.5 seconds
        // in.
        host.Run("wait 1.3");
        Assert.Equal("Animation", StateOf(host));
        host.Run("wait 0.3");
        Assert.Equal("Drawing", StateOf(host));
    }

    [Fact]
    public void Pause_HoldsTheAnimationAndPressedAgainReturnsToIt()
    {
        // The click at x 6 during the pause is ignored, so the index stays at 5.
        var host = Play("letter 5;wait 1.5;pause;click 6 0;wait 3");
        Assert.Equal("Pause", StateOf(host));
        Assert.Equal("paused", host.StateManager.PauseButton.sprite.name);
        Assert.Equal(5, host.GameManager.CurrentLetterIndex);

        host.Run("pause");
        Assert.Equal("Animation", StateOf(host));
        Assert.Equal("playing", host.StateManager.PauseButton.sprite.name);
        Assert.True(host.StateManager.LetterSlider.enabled);
    }

    [Fact]
    public void SceneChange_AsksTheEngineForTheBuildIndex()
    {
        Play("scene 2");

        Assert.Equal(2, SceneManager.LoadedScene);
    }
}
