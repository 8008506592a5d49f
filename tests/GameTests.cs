/*
 * Drives whole levels through the frame loop and asserts on scene index, level index, cue states
 * and positions. Scene resets the static level index and the quit count, builds a scene and runs
 * one frame so that every Start has run before a test acts. Frames sets the held input once and
 * keeps it for each frame it runs. Position and Cue search the current scene by tag, so after a
 * reload they return the rebuilt objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds a scene through the example, sets the input as the example does and runs the
// stand-in's frames. The statics are shared, so each test sets them first.
public class GameTests
{
    static int quits;
    /// <summary>
    /// A static constructor subscribes the counter once per process, so repeated tests do not stack
    /// handlers.
    /// </summary>
    static GameTests() => Application.quitting += () => quits++;

    static void Scene(int buildIndex, int levelIndex = 0)
    {
        // Re-registering only overwrites the builder entries, so calling it before every test is
        // harmless.
        Example.Register();
        GameManager.currentLevelIndex = levelIndex;
        quits = 0;
        SceneManager.Build(buildIndex);
        // Frames also replaces the keys and mouse held over from the previous test with nothing
        // held.
        Frames(1);
    }

    static void Frames(int count, float[] mouse = null, params KeyCode[] keys)
    {
        // A null mouse means button 0 is up, with the position at (0, 0).
        Input.Set(keys, mouse != null, mouse == null ? new Vector3(0, 0) : new Vector3(mouse[0], mouse[1]));
        for (int i = 0; i < count; i++)
            SceneManager.RunFrame();
    }

    static Vector3 Position(string tag) => GameObject.FindGameObjectWithTag(tag).transform.position;

    static CueBehaviour Cue(System.Type kind) =>
        GameObject.FindGameObjectsWithTag("Cue").Select(g => g.GetComponent<CueBehaviour>()).First(c => c.GetType() == kind);

    [Fact]
    public void IntroLoadsTheFirstLevelAfterTwoSeconds()
    {
        Scene(0);
        // At 0.02 seconds a frame, two seconds are 100 frames: Scene's frame plus 98 is 99, still
        // the intro, and three more pass the 100-frame mark.
        Frames(98);
        Assert.Equal(0, SceneManager.activeBuildIndex);
        Frames(3);
        Assert.Equal(1, SceneManager.activeBuildIndex);
    }

    // Left cue: x -5 to -2; right cue: x 5 to 2; vertical cue: y -5 to -2. Extruded for one step.
    [Theory]
    [InlineData(typeof(LeftCue), -5f, 0f, -2f, 0f)]
    [InlineData(typeof(RightCue), 5f, 0f, 2f, 0f)]
    [InlineData(typeof(VerticalCue), 0f, -5f, 0f, -2f)]
    public void ClickPushesTheCueToItsEndAndBack(System.Type kind, float x, float y, float endX, float endY)
    {
        Scene(1);
        // Without this move, the left cue's push from x -5 to -2 would carry the bird from x -4
        // into the goal and end the level mid-test.
        GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(0, 4);
        CueBehaviour cue = Cue(kind);
        // A click on the cue's rest position hits only that cue, as the goal box reaches just 1
        // from the origin and the bird has been moved away.
        Frames(1, new[] { x, y });
        Assert.Equal(CueBehaviour.CueStates.pushing, cue.currentState);
        Frames(5);
        Assert.Equal(CueBehaviour.CueStates.extruded, cue.currentState);
        Assert.Equal(endX, cue.transform.position.x, 3);
        Assert.Equal(endY, cue.transform.position.y, 3);
        Frames(1);
        Assert.Equal(CueBehaviour.CueStates.returning, cue.currentState);
        Frames(8);
        Assert.Equal(CueBehaviour.CueStates.rest, cue.currentState);
        Assert.Equal(x, cue.transform.position.x, 3);
        Assert.Equal(y, cue.transform.position.y, 3);
    }

    [Fact]
    public void PushIsIgnoredWhileExtrudedAndSendsAReturningCueForward()
    {
        Scene(1);
        CueBehaviour cue = Cue(typeof(RightCue));
        cue.Push();
        Frames(6);
        cue.Push();
        Assert.Equal(CueBehaviour.CueStates.extruded, cue.currentState);
        Frames(2);
        Assert.Equal(CueBehaviour.CueStates.returning, cue.currentState);
        float x = cue.transform.position.x;
        cue.Push();
        Frames(1);
        Assert.True(cue.transform.position.x < x);
    }

    [Theory]
    [InlineData(3f, 3f)]
    [InlineData(0f, 0f)]
    public void ClickOnEmptySpaceOrTheGoalPushesNothing(float x, float y)
    {
        Scene(1);
        // (3, 3) is inside no box, and (0, 0) finds the goal's collider, so no cue is pushed and
        // the bird stays at x -4.
        Frames(3, new[] { x, y });
        Assert.All(GameObject.FindGameObjectsWithTag("Cue"), g => Assert.Equal(CueBehaviour.CueStates.rest, g.GetComponent<CueBehaviour>().currentState));
        Assert.Equal(-4f, Position("Player").x);
    }

    [Theory]
    [InlineData(0f, 2, 1)]
    [InlineData(1f, 1, 0)]
    public void ABodyRestingInTheGoalWinsTheLevel(float speed, int buildIndex, int levelIndex)
    {
        Scene(1);
        // The frame loop never moves a body by its velocity, so the bird moves only when the cue
        // carries it. It ends at x -1, inside the goal's trigger, which overlaps a 1-wide body up
        // to 1.5 from its centre.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>().velocity = new Vector2(speed, 0);
        Frames(1, new[] { -5f, 0f });
        Frames(5);
        Assert.Equal(buildIndex, SceneManager.activeBuildIndex);
        Assert.Equal(levelIndex, GameManager.currentLevelIndex);
        if (speed > 0)
            Assert.Equal(-1f, Position("Player").x, 3);
    }

    [Fact]
    public void RReloadsTheLevel()
    {
        Scene(1);
        Frames(2, new[] { 5f, 0f });
        Frames(1, null, KeyCode.R);
        Assert.Equal(1, SceneManager.activeBuildIndex);
        Assert.Equal(0, GameManager.currentLevelIndex);
        // This is the rebuilt right cue back at its start, not the one the click pushed.
        Assert.Equal(5f, Cue(typeof(RightCue)).transform.position.x);
        Assert.Equal(CueBehaviour.CueStates.rest, Cue(typeof(RightCue)).currentState);
    }

    [Fact]
    public void EscapeSkipsToTheNextLevel()
    {
        Scene(1);
        Frames(2, null, KeyCode.Escape);
        Assert.Equal(2, SceneManager.activeBuildIndex);
        Assert.Equal(1, GameManager.currentLevelIndex);
    }

    // On the last level, a win or Escape quits, then reloads the current level.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheLastLevelQuits(bool escape)
    {
        Scene(8, 7);
        if (escape)
            Frames(1, null, KeyCode.Escape);
        else
            Frames(6, new[] { -5f, 0f });
        // The test's handler only counts and ends nothing, so the frame goes on to the reload
        // checked below.
        Assert.Equal(1, quits);
        Assert.Equal(8, SceneManager.activeBuildIndex);
        Assert.Equal(7, GameManager.currentLevelIndex);
    }

    [Theory]
    [InlineData(new[] { KeyCode.A, KeyCode.D, KeyCode.S, KeyCode.W }, -1, -1)]
    [InlineData(new[] { KeyCode.RightArrow, KeyCode.UpArrow }, 1, 1)]
    [InlineData(new KeyCode[0], 0, 0)]
    public void DirectionKeysSetTheNormalModifiers(KeyCode[] keys, int vertical, int horizontal)
    {
        Scene(1);
        Frames(1, null, keys);
        // The equality check uses the struct's default field-by-field equality, as Vector2 defines
        // no Equals of its own.
        Assert.Equal(new Vector2(vertical, 0), GameManager.verticalNormalMod);
        Assert.Equal(new Vector2(0, horizontal), GameManager.horizontalNormalMod);
    }
}
