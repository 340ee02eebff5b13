/*
 * Builds each scene as plain object graphs under a name, so SceneManager.LoadScene can clear the
 * scene and run the matching builder; Register has to run before the first load, or the lookup by
 * name fails. Each new GameObject joins the loaded scene at once. Script fields are wired right
 * after AddComponent, before any Engine.Frame sends Awake or Start. The level keeps its floor and
 * box-destroyer trigger as camera children so they move with it, and makes three inactive box
 * prefabs from which seven active boxes are copied along one line.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the "menu" and "level" scenes the way the engine's scene files would, with only what the
/// scripts reference or touch. Boxes are 1 wide and stand on one line at y -4.85; the floor lies
/// below them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The ball is 0.5 high, so Program's FloorTop + 0.25 puts its bottom on the floor, 0.55 below
    /// the boxes' bottoms at -4.85.
    /// </summary>
    public const float FloorTop = -5.4f;

    public static void Register()
    {
        SceneManager.Register("menu", Menu);
        SceneManager.Register("level", Level);
    }

    static void Menu()
    {
        var buttons = new GameObject("buttons");
        buttons.AddComponent<PressPlay>();
        buttons.AddComponent<FacebookButton>();
        buttons.AddComponent<RateButton>();
    }

    static void Level()
    {
        int boxLayer = LayerMask.NameToLayer("BoxAndPlayerLayer");

        var camera = new GameObject("camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(2, 0.5f, -10);
        var points = camera.AddComponent<Points>();
        var nextBox = camera.AddComponent<InstantiateNextBox>();
        camera.AddComponent<AdDisplay>();
        var moveCamera = camera.AddComponent<MoveCamera>();
        // The offsets are from the camera at (2, 0.5), so this 1 by 20 trigger starts centred at
        // (-2, 0.5) and then follows the camera, since a child keeps its offset.
        var boxDestroyer = Child("box destroyer", camera, -4, 0);
        AddCollider(boxDestroyer, 1, 20).isTrigger = true;
        boxDestroyer.AddComponent<BoxDestroyer>();
        // The camera is at y 0.5, so the floor's top is at FloorTop.
        var floor = Child("floor", camera, 0, FloorTop - 1);
        // 30 wide around the camera's x, from -13 to 17 at first.
        AddCollider(floor, 30, 1);
        floor.AddComponent<PlayerDeath>();
        floor.AddComponent<AudioSource>();

        var ball = new GameObject("ball") { tag = "Player", layer = boxLayer };
        ball.transform.position = new Vector3(0, -2, 0);
        // Starts kinematic, so Program's land, under, over and fall leave it alone while it stays
        // so.
        ball.AddComponent<Rigidbody2D>().isKinematic = true;
        AddCollider(ball, 0.5f, 0.5f);
        ball.AddComponent<SpriteRenderer>();
        ball.AddComponent<AudioSource>();
        ball.AddComponent<PlayerJumper>();
        Child("smoke", ball, 0, 0).SetActive(false);
        moveCamera.target = ball.transform;

        var hints = new GameObject("hints");
        // Hiding the parent hides the three word children too, as a child is active only in an
        // active hierarchy.
        hints.SetActive(false);
        var tapWord = Child("tap word", hints, 0, 0);
        var swipeUpWord = Child("swipe up word", hints, 0, 0);
        var swipeDownWord = Child("swipe down word", hints, 0, 0);

        // Heights and centres put every box's bottom at -4.85: small -4.45 - 0.4, medium -4 -
        // 0.85, large -3.1 - 1.75.
        nextBox.smallBox = Box("Small", 0.8f, -4.45f, boxLayer);
        nextBox.mediumBox = Box("Medium", 1.7f, -4f, boxLayer);
        nextBox.largeBox = Box("Large", 3.5f, -3.1f, boxLayer);
        // Hint scripts go on the placed copies, not the prefabs, so copies later made from these
        // prefabs carry none.
        var tapHint = Place(nextBox.smallBox, 0).AddComponent<TapInscructionWords>();
        tapHint.tapWord = tapWord;
        tapHint.swipeUpWord = swipeUpWord;
        tapHint.swipeDownWord = swipeDownWord;
        var upHint = Place(nextBox.smallBox, 1.5f).AddComponent<UpInstructionWords>();
        upHint.tapWord = tapWord;
        upHint.swipeUpWord = swipeUpWord;
        upHint.swipeDownWord = swipeDownWord;
        var downHint = Place(nextBox.mediumBox, 3).AddComponent<DownInstructionWords>();
        downHint.tapWord = tapWord;
        downHint.swipeUpWord = swipeUpWord;
        downHint.swipeDownWord = swipeDownWord;
        Place(nextBox.smallBox, 4.5f);
        Place(nextBox.largeBox, 6);
        Place(nextBox.mediumBox, 7.5f);
        Place(nextBox.smallBox, 9);

        var score = new GameObject("score");
        // Starts hidden; Program's State marks the score "(hidden)" while it is inactive.
        score.SetActive(false);
        points.scoreDisplay = score.AddComponent<TextMeshProUGUI>();

        var tapToBegin = new GameObject("tap to begin").AddComponent<TapToBegin>();
        tapToBegin.scoreObj = score;
        tapToBegin.player = ball;
        tapToBegin.instructionWordsCanvas = hints;
        var tapToBeginText = Child("tap to begin text", tapToBegin.gameObject, 0, 0);
        tapToBeginText.AddComponent<TextMeshProUGUI>();
        tapToBeginText.AddComponent<TapToBeginFading>();

        var background = new GameObject("background");
        background.AddComponent<SpriteRenderer>();
        var randomBackground = background.AddComponent<RandomBackground>();
        randomBackground.Background1 = new Sprite("background 1");
        randomBackground.Background2 = new Sprite("background 2");
        randomBackground.Background3 = new Sprite("background 3");
        randomBackground.Background4 = new Sprite("background 4");
        randomBackground.Background5 = new Sprite("background 5");
        randomBackground.Background6 = new Sprite("background 6");
        randomBackground.Background7 = new Sprite("background 7");

        var endScoreCanvas = new GameObject("end score canvas") { tag = "EndScoreCanvas" };
        // The end panel has to be the canvas's first child, since Program's State reads
        // GetChild(0) of the object tagged EndScoreCanvas.
        var endPanel = Child("end panel", endScoreCanvas, 0, 0);
        endPanel.SetActive(false);
        endPanel.AddComponent<Image>();
        endPanel.AddComponent<EndScreenColour>().scoreDiplayObj = score;
        points.endScoreDisplay = Child("end score", endPanel, 0, 0).AddComponent<TextMeshProUGUI>();
        points.endHighScoreDisplay = Child("best score", endPanel, 0, 0).AddComponent<TextMeshProUGUI>();
        Child("restart button", endPanel, 0, 0).AddComponent<Reseter>().mainCamera = camera;
    }

    /// <summary>
    /// A box prefab (inactive) centred at height y, with an "Under" trigger in the gap before it and
    /// an "Over" trigger in the gap after it, both reaching from below the floor to above every box.
    /// </summary>
    static GameObject Box(string size, float height, float y, int boxLayer)
    {
        // The tag is the size name, which Program prints for the last box.
        var box = new GameObject(size) { tag = size, layer = boxLayer };
        box.transform.position = new Vector3(0, y, 0);
        box.AddComponent<SpriteRenderer>();
        AddCollider(box, 1, height);
        box.AddComponent<Raycast>();
        box.AddComponent<MakeTransparent>();
        // Each trigger is 0.5 wide at ±0.75, which fills the 0.5 gap between boxes 1 wide placed
        // 1.5 apart; being 10 high around the box's centre, the small box's triggers reach from
        // -9.45 to 0.55.
        foreach (var (gap, x) in new[] { ("Under", -0.75f), ("Over", 0.75f) })
        {
            var trigger = Child(gap, box, x, 0);
            trigger.tag = gap;
            AddCollider(trigger, 0.5f, 10).isTrigger = true;
            trigger.AddComponent<UnderOverBallDrop>();
        }
        // While inactive, the prefab gets no frames and no contacts and is not found by
        // FindObjectsOfType; Instantiate copies that state, which Place then turns on.
        box.SetActive(false);
        return box;
    }

    static GameObject Place(GameObject prefab, float x)
    {
        var box = Object.Instantiate(prefab);
        // Only x changes: the copy keeps the prefab's y, so its bottom stays at -4.85.
        box.transform.position = new Vector3(x, prefab.transform.position.y, 0);
        box.SetActive(true);
        return box;
    }

    static GameObject Child(string name, GameObject parent, float x, float y)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        // Set after SetParent, so the world position is the parent's plus (x, y), and the stored
        // offset keeps the child with its parent.
        child.transform.position = parent.transform.position + new Vector3(x, y, 0);
        return child;
    }

    static Collider2D AddCollider(GameObject target, float width, float height)
    {
        var collider = target.AddComponent<Collider2D>();
        collider.size = new Vector2(width, height);
        return collider;
    }
}
