/*
 * Builds the game's scene in code and drives it from outside: touches go in through Input plus one
 * frame, contacts go in through SendMessage on the ball, and results come back as the HUD's Text
 * values. Main checks the arguments, lays out the scene once for the chosen mode, plays each
 * listed shot or purchase, then keeps shooting misses until the game-over window is active. Scene
 * has to run before Shot or TouchAt, because they find the launcher and score through
 * FindObjectOfType and use the static colliders and buttons that Scene stores.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using AndroidAudioBypass;
using Object = UnityEngine.Object;

/// <summary>
/// Does Unity's part: lays out the game's scene in code, runs frames and hands the scripts touches
/// and collisions; from the command line it plays one game.
/// </summary>
public class Play
{
    /// <summary>
    /// Set by Scene and read by Shot, which hands these same objects to the ball as collision and
    /// trigger partners.
    /// </summary>
    static GameObject ground;
    static GameObject outerWalls;
    static Collider2D netTop;
    static Collider2D netBottom;
    /// <summary>
    /// Public so that tests can check whether a purchase disabled the button.
    /// </summary>
    public static Button redBall;
    static Button fireBall;

    public static int Main(string[] args)
    {
        string[] shots = { "in", "miss", "out", "RedBall", "FireBall" };
        // The first argument must be a mode and every later one a shot name; anything else, or no
        // arguments at all, prints the usage and returns 1 before any scene is built. For example
        // "random in out RedBall" passes, while "fix score" does not.
        if (args.Length == 0 || !new[] { "fix", "random", "moving" }.Contains(args[0]) || args.Skip(1).Any(s => !shots.Contains(s)))
        {
            Console.WriteLine("usage: dotnet run --project example -- fix|random|moving [in|miss|out|RedBall|FireBall ...]");
            return 1;
        }
        Scene(args[0]);
        foreach (string shot in args.Skip(1))
        {
            Console.WriteLine(Shot(shot));
        }
        // Any remaining shots are played as misses until GameScore shows its game-over window; in
        // the tests, 20 counted shots end a game.
        GameScore gameScore = Object.FindObjectOfType<GameScore>();
        while (!gameScore.gameOverWindow.activeSelf)
        {
            Console.WriteLine(Shot("miss"));
        }
        // Prints the best as GameScore showed it before saving the new one, then the final points.
        Console.WriteLine("Game over: best before " + gameScore.MyPrevHighScore.text + ", points " + gameScore.points.text);
        return 0;
    }

    /// <summary>
    /// The menu's mode button, then the game scene as its scene file would hold it, woken and run
    /// for one frame.
    /// </summary>
    public static void Scene(string mode)
    {
        // LoadGame stores the mode in LoadScenes.Var_gameType, and its LoadScene call destroys
        // every object alive at that moment, this menu and any earlier scene included, so
        // everything below is built on an empty object list.
        new GameObject("Menu").AddComponent<LoadScenes>().LoadGame(mode);

        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        // ScreenPointToRay adds a screen point to this position, so a touch at screen (-4, -4)
        // casts from world x -4, y -4.
        camera.transform.position = new Vector3(0, 0, -10);

        GameObject springpoint = new GameObject("springpoint");
        springpoint.AddComponent<Rigidbody2D>();
        springpoint.transform.position = new Vector3(-4, -2, 0);

        GameObject touchArea = new GameObject("TouchArea");
        touchArea.tag = "TouchArea";
        touchArea.transform.position = new Vector3(0, -6, 0);
        // The box spans x from -10 to 10 and y from -10 to -2; Shot's touches at (-4, -4) and (-7,
        // -8) land inside it, and a touch at y 5 does not.
        touchArea.AddComponent<Collider>().size = new Vector3(20, 8, 1);

        // One prefab per ball type, named as the store buttons are, so that the name ballBuy
        // stores can select a prefab; each one is kinematic and starts at the spring point.
        foreach (string ball in new[] { "basketball", "RedBall", "FireBall" })
        {
            GameObject prefab = new GameObject(ball);
            prefab.AddComponent<SpringJoint2D>();
            prefab.AddComponent<Rigidbody2D>().isKinematic = true;
            prefab.AddComponent<BallThrow>();
            prefab.transform.position = springpoint.transform.position;
            // Adding a prefab to Resources takes it out of the scene, so it gets no Awake, Start
            // or Update until it is instantiated.
            Resources.Add(ball, prefab);
        }
        Resources.Add("LineRender", new Material());

        SoundSystem soundSystem = new GameObject("SoundSystem").AddComponent<SoundSystem>();
        // Each sound object is named after its sound, which is the name the audio class writes in
        // its log line, e.g. "Sound: boing".
        soundSystem.boingAudio = Sound("boing");
        soundSystem.bounceAudio = Sound("bounce");
        soundSystem.wowAudio = Sound("wow");

        GameObject launcher = new GameObject("launcher");
        launcher.transform.position = new Vector3(-4, -1, 0);
        BallDrag ballDrag = launcher.AddComponent<BallDrag>();
        // The band and the drag share one LineRenderer, so both write the same two positions.
        ballDrag.MylineRender = launcher.AddComponent<LineRenderer>();
        ballDrag.springpoint = springpoint;
        ballDrag.mainCamera = camera;
        ballDrag.TouchArea = touchArea;
        Ball_LineRender band = launcher.AddComponent<Ball_LineRender>();
        band.startPoint = launcher.transform;
        band.lineRender = ballDrag.MylineRender;
        band.springPoint = springpoint;

        GameObject net = new GameObject("net");
        net.tag = "net";
        net.transform.position = new Vector3(3, 2, 0);
        net.AddComponent<C_NetCollider>().netAnimation = new AnimationClip();
        net.AddComponent<Animation>();
        // Both net colliders sit on one object and differ only in offset, 0.7 above and 2.5 below
        // its centre; for a basket, Shot sends the top one first and then the bottom one.
        netTop = net.AddComponent<Collider2D>();
        netTop.offset = new Vector2(0, 0.7f);
        netBottom = net.AddComponent<Collider2D>();
        netBottom.offset = new Vector2(0, -2.5f);
        RandamiseNetPos randamiseNetPos = net.AddComponent<RandamiseNetPos>();
        // In random mode the net can land anywhere in x 0 to 5 and y 0 to 4.
        randamiseNetPos.minX = 0;
        randamiseNetPos.maxX = 5;
        randamiseNetPos.minY = 0;
        randamiseNetPos.maxY = 4;

        // The ground has no collider; only the object, which Shot passes in a Collision2D, and its
        // tag matter.
        ground = new GameObject("ground");
        ground.tag = "ground";
        outerWalls = new GameObject("OuterWalls");
        outerWalls.tag = "OuterWalls";
        outerWalls.AddComponent<Collider2D>();

        GameScore gameScore = new GameObject("GameScore").AddComponent<GameScore>();
        // The game-over window and the pop-up start inactive; Main and Shot read their activeSelf
        // to see the game end and a score appear.
        gameScore.gameOverWindow = new GameObject("gameOverWindow");
        gameScore.gameOverWindow.SetActive(false);
        gameScore.netEfect_1 = new GameObject("netEfect_1");
        gameScore.netEfect_1.SetActive(false);
        // GameScore.Update writes the shots left into a Text on this object, so the object must
        // carry one.
        gameScore.ShotsLeftText = Label("ShotsLeftText").gameObject;
        gameScore.pointsText = new GameObject("pointsText");
        gameScore.BackButton = new GameObject("BackButton");
        gameScore.optionsButton = new GameObject("optionsButton");
        gameScore.points = Label("points");
        gameScore.MyPrevHighScore = Label("MyPrevHighScore");
        gameScore.PopUpScoreOnScreen = Label("PopUpScoreOnScreen");
        gameScore.PopUpScoreOnScreen.gameObject.SetActive(false);

        GameObject ads = new GameObject("Ads");
        ads.AddComponent<Ad_Setup>();
        ads.AddComponent<AddController>();
        ads.AddComponent<AdStarter>();
        ads.AddComponent<Ad_Destroy_Start>();

        GameObject store = new GameObject("Store");
        GameObject scrollBar = new GameObject("ScrollBar");
        // A RectTransform added beside the object's plain Transform; GetComponent<RectTransform>
        // returns this one, and it is the one the store arrows move.
        scrollBar.AddComponent<RectTransform>();
        store.AddComponent<BuyingStoreArrows>().ScrollBar = scrollBar;
        // The button objects carry the ball prefabs' names, because ballBuy.Buy takes the bought
        // type from the button's object name.
        redBall = Label("RedBall").gameObject.AddComponent<Button>();
        fireBall = Label("FireBall").gameObject.AddComponent<Button>();
        store.AddComponent<ballBuy>().buttons = new[] { redBall, fireBall };

        // Awake runs only after every field above is set, then one frame gives each component its
        // Start before the first shot.
        PlayerLoop.Awake();
        PlayerLoop.Frame();
    }

    static GameObject Sound(string name)
    {
        GameObject sound = new GameObject(name);
        sound.AddComponent<BypassAudioSource>();
        return sound;
    }

    static Text Label(string name) => new GameObject(name).AddComponent<Text>();

    /// <summary>
    /// One frame with one touch at a screen position.
    /// </summary>
    public static void TouchAt(TouchPhase phase, Vector3 position)
    {
        // The touch lasts exactly one frame: it is cleared afterwards so later frames see no
        // touch, and the mouse position mirrors it for code that reads that instead.
        Input.touches = new[] { new Touch { phase = phase, position = position } };
        Input.mousePosition = position;
        PlayerLoop.Frame();
        Input.touches = new Touch[0];
    }

    /// <summary>
    /// A store button, or a shot as the player and the physics engine make it; returns what the
    /// screen shows after it.
    /// </summary>
    public static string Shot(string shot)
    {
        if (shot == "RedBall" || shot == "FireBall")
        {
            // A purchase runs no frame and uses no shot.
            Object.FindObjectOfType<ballBuy>().Buy(shot == "RedBall" ? redBall : fireBall);
            return shot + " bought";
        }
        BallDrag ballDrag = Object.FindObjectOfType<BallDrag>();
        GameScore gameScore = Object.FindObjectOfType<GameScore>();
        // Held now because BallDrag clears its BasketBall once the ball leaves, while the
        // velocities and messages below must still reach it.
        GameObject ball = ballDrag.BasketBall;
        // A drag down and left from (-4, -4) to (-7, -8), released where it ends; both points lie
        // on the touch area.
        TouchAt(TouchPhase.Began, new Vector3(-4, -4, 0));
        TouchAt(TouchPhase.Moved, new Vector3(-7, -8, 0));
        TouchAt(TouchPhase.Ended, new Vector3(-7, -8, 0));
        // The spring's pull: the speed rises for a frame, then falls.
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(6, 8);
        PlayerLoop.Frame();
        // (5, 7) has a squared speed of 74, below the 100 of (6, 8), so this frame sees the fall.
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(5, 7);
        PlayerLoop.Frame();
        if (shot == "in")
        {
            ball.SendMessage("OnTriggerEnter2D", netTop);
            ball.SendMessage("OnTriggerEnter2D", netBottom);
        }
        // Read before the contact below, while a basket's pop-up is still showing; for the first
        // basket of a streak the line starts "in: + 4, ".
        Text popUp = gameScore.PopUpScoreOnScreen;
        string line = shot + ": " + (popUp.gameObject.activeSelf ? popUp.text + ", " : "");
        if (shot == "out")
        {
            // An out shot passes through the walls' trigger; a miss and a basket both end on the
            // ground.
            ball.SendMessage("OnTriggerEnter2D", outerWalls.GetComponent<Collider2D>());
        }
        else
        {
            ball.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = ground });
        }
        // Up to 100 frames, two seconds of game time at 0.02 s each, until a new ball is ready or
        // the game is over.
        for (int i = 0; i < 100 && !ballDrag.BasketBall && !gameScore.gameOverWindow.activeSelf; i++)
        {
            PlayerLoop.Frame();
        }
        // One more frame so that GameScore.Update refreshes the shots-left text from
        // ShotsComplete.
        PlayerLoop.Frame();
        return line + "points " + gameScore.points.text + ", shots left " + gameScore.ShotsLeftText.GetComponent<Text>().text;
    }
}
