using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part: starts in the menu, runs the commands given on the command line in order
/// and prints a line of state after each. land, under, over and fall stand for the physics engine and
/// move the ball only.
/// </summary>
public static class Program
{
    const string Commands = "play facebook rate restart right up down tap swipeup swipedown land under over fall wait";

    public static int Main(string[] args)
    {
        Start();
        foreach (string command in args)
        {
            if (!Run(command))
            {
                Console.WriteLine("commands: " + Commands);
                return 1;
            }
            Console.WriteLine(command + ": " + State());
        }
        return 0;
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("menu");
    }

    /// <summary>Runs one command and the frames after it; false for an unknown command.</summary>
    public static bool Run(string command)
    {
        GameObject ball = GameObject.FindGameObjectWithTag("Player");
        // A kinematic ball is not moved by physics: before the first tap and after death.
        bool falls = ball != null && !ball.GetComponent<Rigidbody2D>().isKinematic;
        switch (command)
        {
            case "play": Find<PressPlay>()?.PlayLevel(); break;
            case "facebook": Find<FacebookButton>()?.OpenFacebookPage(); break;
            case "rate": Find<RateButton>()?.OpenAppRatePage(); break;
            case "restart": Find<Reseter>()?.ResetLevel(); break;
            case "right": Input.Press(KeyCode.RightArrow); break;
            case "up": Input.Press(KeyCode.UpArrow); break;
            case "down": Input.Press(KeyCode.DownArrow); break;
            case "tap": TouchScreen(0); break;
            case "swipeup": TouchScreen(200); break;
            case "swipedown": TouchScreen(-200); break;
            case "land": if (falls) Land(ball); break;
            case "under": if (falls) Drop(ball, -0.75f); return true;
            case "over": if (falls) Drop(ball, 0.75f); return true;
            case "fall": if (falls) ball.transform.position = new Vector2(ball.transform.position.x, Scenes.FloorTop + 0.25f); break;
            case "wait": Frames(45); break; // 1 s with the frames below
            default: return false;
        }
        Frames(5);
        return true;
    }

    /// <summary>
    /// scene; score and best texts; the box under the ball, the pair it stands on and whether it can
    /// jump; its velocity and x; the next box placed; the camera's x; whether the end panel shows.
    /// </summary>
    public static string State()
    {
        if (SceneManager.loaded != "level")
        {
            return SceneManager.loaded;
        }
        GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
        Points points = camera.GetComponent<Points>();
        GameObject ball = GameObject.FindGameObjectWithTag("Player");
        PlayerJumper jumper = ball.GetComponent<PlayerJumper>();
        Vector2 velocity = ball.GetComponent<Rigidbody2D>().velocity;
        Raycast under = Boxes().FirstOrDefault(box => box.playerIsOnBox);
        GameObject nextBox = Boxes().Last().gameObject;
        GameObject endPanel = GameObject.FindGameObjectWithTag("EndScoreCanvas").transform.GetChild(0).gameObject;
        Color colour = endPanel.GetComponent<UnityEngine.UI.Image>().color;
        return "level"
            + $"; score {points.scoreDisplay.text}{(points.scoreDisplay.gameObject.activeSelf ? "" : " (hidden)")} best {points.endHighScoreDisplay.text}"
            + $"; {(under == null ? "no box" : $"box {N(under.transform.position.x)}")} under the ball"
            + $", pair {(string.IsNullOrEmpty(jumper.playerOnBoxToBox) ? "-" : jumper.playerOnBoxToBox)}, {(jumper.canJump ? "can jump" : "can't jump")}"
            + $"; velocity ({N(velocity.x)}, {N(velocity.y)}) x {N(ball.transform.position.x)}"
            + $"; next box {N(nextBox.transform.position.x)} {nextBox.tag}"
            + $"; camera x {N(camera.transform.position.x)}"
            + (endPanel.activeSelf ? $"; end panel shown, colour ({N(colour.r)}, {N(colour.g)}, {N(colour.b)}, {N(colour.a)})" : "; end panel hidden");
    }

    /// <summary>The active boxes from left to right.</summary>
    public static Raycast[] Boxes()
    {
        return UnityEngine.Object.FindObjectsOfType<Raycast>().OrderBy(box => box.transform.position.x).ToArray();
    }

    /// <summary>The first box ahead: the one under the ball before its first landing, else the next one right of it.</summary>
    static Raycast BoxAhead(GameObject ball)
    {
        return Boxes().First(box => box.transform.position.x >= ball.transform.position.x && !box.playerIsOnBox);
    }

    /// <summary>The ball comes down on the left of the box's top, or straight down when it is above the box.</summary>
    static void Land(GameObject ball)
    {
        Raycast box = BoxAhead(ball);
        float top = box.transform.position.y + box.GetComponent<Collider2D>().size.y / 2;
        ball.transform.position = new Vector2(Math.Max(ball.transform.position.x, box.transform.position.x - 0.2f), top + 0.25f);
    }

    /// <summary>
    /// The ball drops into the gap before (side -0.75) or after (side 0.75) the first box ahead, off
    /// its middle and above the boxes; after a few frames it is put on the floor, which it meets at
    /// the next frame.
    /// </summary>
    static void Drop(GameObject ball, float side)
    {
        ball.transform.position = new Vector2(BoxAhead(ball).transform.position.x + side - 0.1f, 0);
        Frames(5);
        ball.transform.position = new Vector2(ball.transform.position.x, Scenes.FloorTop + 0.25f);
    }

    /// <summary>A touch that begins, then ends 0.1 s later, rise pixels higher.</summary>
    static void TouchScreen(float rise)
    {
        var start = new Vector2(540, 960);
        Input.AddTouch(new Touch { phase = TouchPhase.Began, position = start });
        Frames(5);
        Input.AddTouch(new Touch { phase = TouchPhase.Ended, position = start + new Vector2(0, rise) });
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    static string N(float value)
    {
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault();
    }
}
