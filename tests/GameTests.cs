/*
 * These tests drive the game through text commands passed to Program.Run and frame steps from
 * Program.Frames. They then check scene objects, ball velocities, UI text, saved prefs and console
 * output. The constructor gives each test a fresh captured console, empty PlayerPrefs and a new
 * Program.Start, so no test depends on another. The helpers find the ball and camera by tag, print
 * velocity as comparable text, and choose the input that fits the ball's current box pair.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs, one test each, then the rules they rest on, through the example's scenes and commands
/// as the start runs them.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Everything the game writes to the console collects here across the whole test, so later
    /// checks search all output so far.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // The console is redirected and PlayerPrefs cleared before Start, so output during
        // start-up is captured and no best score is left over from another test.
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Program.Start();
    }

    /// <summary>
    /// These properties search again on every access, so after a restart reloads the level they
    /// return the new objects rather than stale ones.
    /// </summary>
    static GameObject Ball => GameObject.FindGameObjectWithTag("Player");
    static PlayerJumper Jumper => Ball.GetComponent<PlayerJumper>();
    static GameObject MainCamera => GameObject.FindGameObjectWithTag("MainCamera");
    static Points Points => MainCamera.GetComponent<Points>();

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            // The command text is the failure message, so a rejected command names itself.
            Assert.True(Program.Run(command), command);
        }
    }

    static T Find<T>() where T : UnityEngine.Object
    {
        // Single throws if there is no match or more than one, so this also asserts the object is
        // unique.
        return UnityEngine.Object.FindObjectsOfType<T>().Single();
    }

    static string Velocity()
    {
        Vector2 velocity = Ball.GetComponent<Rigidbody2D>().velocity;
        // The "0.##" format drops trailing zeros and rounds to two places, so 14 prints as "14",
        // 6.2 as "6.2" and zero as "0".
        return string.Format(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##}", velocity.x, velocity.y);
    }

    /// <summary>The input that fits the ball's pair, then the landing on the next box.</summary>
    static void Hop()
    {
        string[] sizes = { "Small", "Medium", "Large" };
        string[] pair = Jumper.playerOnBoxToBox.Split("To");
        // For example, "SmallToLarge" splits into Small (index 0) and Large (index 2), so
        // 2.CompareTo(0) is positive and the command is "up". "MediumToSmall" gives a negative
        // result and "down", and equal sizes give "right".
        int change = Array.IndexOf(sizes, pair[1]).CompareTo(Array.IndexOf(sizes, pair[0]));
        Run(change == 0 ? "right" : change > 0 ? "up" : "down", "land");
    }

    [Fact]
    public void MenuButtonsLoadTheLevelAndOpenLinks()
    {
        Run("facebook", "rate");
        Assert.Contains("open https://www.facebook.com/ralnolix", output.ToString());
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.Ralnolix.TapTapSwipe", output.ToString());
        Run("play");
        Assert.Equal("level", SceneManager.loaded);
    }

    [Theory]
    [InlineData("tap")]
    [InlineData("right")]
    public void TapToBeginReleasesTheBallAndShowsScoreAndHints(string command)
    {
        Run("play", "wait");
        var tapToBegin = Find<TapToBegin>();
        // The text colour is converted to Color32 so its alpha is a byte out of 255.
        Assert.Equal(140, ((Color32)tapToBegin.transform.GetChild(0).GetComponent<TextMeshProUGUI>().color).a);
        Assert.True(Ball.GetComponent<Rigidbody2D>().isKinematic);
        Run(command);
        Assert.False(Ball.GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(tapToBegin.scoreObj.activeSelf);
        Assert.True(tapToBegin.instructionWordsCanvas.activeSelf);
        Assert.False(tapToBegin.gameObject.activeSelf);
    }

    [Fact]
    public void BackgroundIsOneOfTheSevenSprites()
    {
        Run("play");
        Assert.Matches("^background [1-7]$", Find<RandomBackground>().GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void LandingScoresPlacesTheNextBoxAndAllowsAJump()
    {
        // The expected y of a newly placed box depends on its size, read from its tag.
        var heights = new Dictionary<string, float> { ["Small"] = -4.45f, ["Medium"] = -4f, ["Large"] = -3.1f };
        Run("play", "tap", "land");
        Assert.Equal("0", Points.scoreDisplay.text);
        Assert.True(Ball.GetComponent<AudioSource>().isPlaying);
        Run("tap", "land");
        Assert.Equal("1", Points.scoreDisplay.text);
        Assert.True(Jumper.canJump);
        Assert.Equal(1.5f, Ball.transform.position.x);
        Transform next = Program.Boxes().Last().transform;
        Assert.Equal(12f, next.position.x, 3);
        Assert.Equal(heights[next.tag], next.position.y, 3);
    }

    [Fact]
    public void BoxUnderTheBallNamesItselfAndItsRightNeighbour()
    {
        Run("play", "tap", "land", "tap", "land");
        Assert.Equal("SmallToMedium", Jumper.playerOnBoxToBox);
    }

    [Fact]
    public void AnInputLaunchesOnceAndOnlyWhileAllowed()
    {
        Run("play", "tap", "land", "tap", "swipeup");
        // The velocity is the one set by the tap, so the swipe up that follows changed nothing.
        Assert.Equal("14 10", Velocity());
    }

    [Fact]
    public void TheBoxUnderTheBallFadesOutAndTheBallCannotJump()
    {
        Run("play", "tap", "land");
        GameObject startBox = Program.Boxes()[0].gameObject;
        // After 16 frames the box is still active but nearly transparent. Five frames later it is
        // inactive and its alpha is back at 1, ready for reuse.
        Program.Frames(16);
        Assert.True(startBox.activeSelf);
        Assert.True(startBox.GetComponent<Renderer>().material.color.a < 0.2f);
        Program.Frames(5);
        Assert.False(startBox.activeSelf);
        Assert.Equal(1f, startBox.GetComponent<Renderer>().material.color.a);
        Assert.False(Jumper.canJump);
    }

    [Fact]
    public void BoxesLeftBehindGoBackToTheirPoolOpaque()
    {
        Run("play", "tap", "land");
        GameObject pooled = Program.Boxes().Last().gameObject;
        // Twelve hops carry the ball well past the box recorded after the first landing.
        for (int i = 0; i < 12; i++)
        {
            Hop();
        }
        // Back in its pool: inactive, or already placed again further right.
        Assert.False(pooled.activeSelf && pooled.transform.position.x == 10.5f);
        // Its material alpha must be fully restored, even though the box faded while the ball
        // stood on it.
        Assert.Equal(1f, pooled.GetComponent<Renderer>().material.color.a);
    }

    [Fact]
    public void TheBallDropsStraightDownInTheGap()
    {
        Run("play", "tap", "land", "up", "over");
        // The gap command leaves only a vertical speed of -5, with the ball held at x 2.25.
        Assert.Equal("0 -5", Velocity());
        Assert.Equal(2.25f, Ball.transform.position.x);
    }

    [Fact]
    public void TheFloorEndsTheRunAndShowsTheEndPanelAfterOneAndAHalfSeconds()
    {
        Run("play", "tap", "fall");
        Assert.True(Ball.GetComponent<Rigidbody2D>().isKinematic);
        Assert.False(Ball.GetComponent<Renderer>().enabled);
        Assert.False(Jumper.enabled);
        Assert.True(Ball.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Find<PlayerDeath>().GetComponent<AudioSource>().isPlaying);
        GameObject endPanel = GameObject.FindGameObjectWithTag("EndScoreCanvas").transform.GetChild(0).gameObject;
        // The panel must still be hidden after 69 frames and shown by frame 75, which brackets the
        // delay.
        Program.Frames(69);
        Assert.False(endPanel.activeSelf);
        Program.Frames(6);
        Assert.True(endPanel.activeSelf);
        Assert.Equal(0.76f, endPanel.GetComponent<UnityEngine.UI.Image>().color.a);
        Assert.False(Points.scoreDisplay.gameObject.activeSelf);
    }

    [Fact]
    public void TheBestScoreIsKeptAcrossARestart()
    {
        // Two landings score 1, then the fall ends the run. After the restart the score reads 0
        // while the best stays at 1, because PlayerPrefs are not cleared within a test.
        Run("play", "tap", "land", "tap", "land", "fall", "wait", "wait", "restart");
        Assert.Equal("0", Points.scoreDisplay.text);
        Assert.Equal("1", Points.endHighScoreDisplay.text);
    }

    [Fact]
    public void EachTutorialBoxShowsItsHintWhileTheBallIsOnIt()
    {
        Run("play", "tap", "land");
        var hint = Find<TapInscructionWords>();
        // The names of the hint words active in the hierarchy are joined with commas, so the
        // result is empty when none is shown.
        string Shown() => string.Join(",", new[] { hint.tapWord, hint.swipeUpWord, hint.swipeDownWord }.Where(w => w.activeInHierarchy).Select(w => w.name));
        Assert.Equal("tap word", Shown());
        Run("tap", "land");
        Assert.Equal("swipe up word", Shown());
        Run("swipeup", "land");
        Assert.Equal("swipe down word", Shown());
        Run("down", "land");
        Assert.Equal("", Shown());
    }

    [Fact]
    public void TheCameraFollowsTheBall()
    {
        Run("play", "tap", "land", "tap", "land", "wait");
        Assert.Equal(3.5f, MainCamera.transform.position.x, 1);
    }

    [Fact]
    public void RestartReloadsTheLevelAndEverySixthShowsTheInterstitial()
    {
        Run("play");
        for (int restart = 1; restart <= 6; restart++)
        {
            Run("tap", "fall", "wait", "wait", "restart");
            Assert.True(Ball.GetComponent<Rigidbody2D>().isKinematic);
            // The output only grows, so this equality requires no interstitial line after restarts
            // one to five and one by the sixth.
            Assert.Equal(restart == 6, output.ToString().Contains("interstitial"));
        }
        // One initial play plus six restarts give seven level loads, and the output must hold
        // exactly seven banner lines.
        Assert.Equal(7, Regex.Matches(output.ToString(), "banner .* at the Top").Count);
    }

    [Theory]
    [InlineData("SmallToSmall", "14 10", "24 10", "6.2 10")]
    [InlineData("SmallToMedium", "24 10", "8 22", "24 10")]
    [InlineData("SmallToLarge", "24 10", "6 36", "24 10")]
    [InlineData("MediumToSmall", "24 10", "24 10", "14 4")]
    [InlineData("MediumToMedium", "14 10", "24 10", "10 10")]
    [InlineData("MediumToLarge", "14 10", "8 30", "14 10")]
    [InlineData("LargeToSmall", "11 10", "11 10", "10 4")]
    [InlineData("LargeToMedium", "11 10", "11 10", "11 4")]
    [InlineData("LargeToLarge", "14 10", "8 10", "8 10")]
    public void EachPairHasItsLaunchForEachInput(string pair, string right, string up, string down)
    {
        Run("play", "tap");
        foreach (var (command, velocity) in new[] { ("right", right), ("up", up), ("down", down) })
        {
            // The pair, jump permission and velocity are reset before each input, so one launch
            // cannot block or add to the next.
            Jumper.playerOnBoxToBox = pair;
            Jumper.canJump = true;
            Ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Run(command);
            Assert.Equal(velocity, Velocity());
        }
    }

    [Theory]
    [InlineData(49, 5, "14 10")]
    [InlineData(51, 5, "24 10")]
    [InlineData(-51, 5, "6.2 10")]
    [InlineData(50, 5, "0 0")]
    [InlineData(0, 20, "0 0")]
    public void ATouchIsATapUnder50PxOrASwipeOver50PxWithinAThirdOfASecond(float rise, int frames, string velocity)
    {
        Run("play", "tap");
        Jumper.playerOnBoxToBox = "SmallToSmall";
        Jumper.canJump = true;
        // The touch begins at (540, 960) and ends rise pixels higher after the given frames. A
        // rise of 49 gives the SmallToSmall tap launch, 51 gives up, and -51 gives down. A rise of
        // exactly 50, or a touch held 20 frames, launches nothing.
        Input.AddTouch(new Touch { phase = TouchPhase.Began, position = new Vector2(540, 960) });
        Program.Frames(frames);
        Input.AddTouch(new Touch { phase = TouchPhase.Ended, position = new Vector2(540, 960 + rise) });
        Program.Frames(2);
        Assert.Equal(velocity, Velocity());
    }

    [Fact]
    public void NoJumpBeforeTheFirstLanding()
    {
        Run("play", "tap", "right", "swipeup");
        Assert.Equal("0 0", Velocity());
    }

    [Fact]
    public void AFullPoolPlacesNothing()
    {
        Run("play", "tap");
        var nextBox = MainCamera.GetComponent<InstantiateNextBox>();
        foreach (string pool in new[] { "smallBoxes", "mediumBoxes", "largeBoxes" })
        {
            // The pools are private, so they are read by field name through reflection; renaming
            // those fields breaks this test.
            var boxes = (List<GameObject>)typeof(InstantiateNextBox).GetField(pool, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(nextBox);
            foreach (GameObject box in boxes)
            {
                // Every pooled box is made active and moved far left, so no pool has a free box
                // left.
                box.transform.position = new Vector3(-100, -4, 0);
                box.SetActive(true);
            }
        }
        Run("land");
        // The last box stays at x 9, so the landing placed no new box.
        Assert.Equal(9f, Program.Boxes().Last().transform.position.x);
    }

    [Fact]
    public void ALowerScoreLeavesTheBestAsItIs()
    {
        // The stored best is set to 5 before the run, so a score of 1 must not replace it.
        PlayerPrefs.SetInt("HighScore", 5);
        Run("play", "tap", "land", "tap", "land");
        Assert.Equal("1", Points.scoreDisplay.text);
        Assert.Equal("5", Points.endHighScoreDisplay.text);
        Assert.Equal(5, PlayerPrefs.GetInt("HighScore", 0));
    }
}
