/*
 * Builds the example's scene in code and stands in for the engine loop by delivering frame and
 * contact messages. Most objects are made inactive by Make, given their fields, and only then
 * activated, so the Awake, OnEnable and Start that activation sends see a finished object.
 * SetActive order is therefore Awake order: ColorManager and MapController set their static
 * instances before the shooter and bricks wake. The ball, temp ball and effect objects are left
 * inactive here, as prefabs for SmartPool to copy.
 */
using System;
using TMPro;
using UnityEngine;

/// <summary>
/// The engine's part, shared by the example and the tests: builds in code the objects a scene would
/// hold, sets their fields as the inspector would, and delivers the messages of frames and physics.
/// </summary>
public class GameScene
{
    public BallShooter shooter;
    public GameManager gameManager;
    public GamePlayHandler gamePlay;
    public MapController map;
    public SoundController sound;
    public GameObject ballPrefab, tempBallPrefab, continuePanel, floor, wall, ironBrick;
    public GameObject star, bonus, moreBounce, randomDirection, x2Ball;
    public GameObject[] effects = new GameObject[3];
    public BrickController brick;
    public BrickLock lockedBrick;
    public BrickDestroyBallController destroyBrick;
    public CheckWall checkWall;
    public MobileInput input;

    public GameScene()
    {
        Make("Main Camera", "MainCamera", typeof(Camera)).SetActive(true);
        var colors = Make("ColorManager", "Untagged", typeof(ColorManager));
        colors.GetComponent<ColorManager>().listColorBrick = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
        colors.SetActive(true);
        map = Make("Map", "Untagged", typeof(MapController)).GetComponent<MapController>();
        // Thresholds and colours pair by index, but MapController.Awake files them in a
        // SortedDictionary, so the keys come out 1 (yellow), 3 (orange), 10 (blue) whatever the
        // order here. Both arrays must be set before activation, since Awake reads them.
        map.healthThresholds = new[] { 10, 1, 3 };
        map.healthColors = new[] { new Color(0, 0, 1), new Color(1, 1, 0), new Color(1, 0.5f, 0) };
        // Matches the two Brick-tagged bricks built below; DecreaseBrickNumber raises VICTORY when
        // this reaches 0.
        map.brickNumber = 2;
        map.gameObject.SetActive(true);
        sound = Make("Sound", "Untagged", typeof(AudioSource), typeof(SoundController)).GetComponent<SoundController>();
        sound.audioSource = sound.GetComponent<AudioSource>();
        sound.hitBirck = new AudioClip { name = "hitBrick" };
        sound.hitSpecialBrick = new AudioClip { name = "hitSpecialBrick" };
        sound.hitStar = new AudioClip { name = "hitStar" };
        sound.gameObject.SetActive(true);

        gameManager = Make("GameManager", "Untagged", typeof(GameManager)).GetComponent<GameManager>();
        gameManager.radiusBallSelecting = 0.25f;
        gameManager.bestLevelSurvival = 12;
        gameManager.txtBestSurvival = Label("BestSurvival");
        gameManager.txtNumberLevel = Label("NumberLevel");
        gameManager.txtNumberStar = Label("NumberStar");
        gameManager.gameOverPanel = Make("GameOver", "Untagged");
        gameManager.gameObject.SetActive(true);
        var dialog = Make("ContinueDialog", "Untagged", typeof(ContinueDialog));
        // The chained assignment makes the scene's continuePanel and the dialog's panel one
        // object. It stays inactive here, so the example reads ContinueDialog.Show activating it
        // as the dialog being shown.
        continuePanel = dialog.GetComponent<ContinueDialog>().panel = Make("ContinuePanel", "Untagged");
        dialog.SetActive(true);
        var effectBrick = Make("EffectBrick", "Untagged", typeof(EffectBrick));
        // Slots 0 to 2 are the shape indices EffectBrick expects; the effects stay inactive and
        // serve only as prefabs for SmartPool.
        for (int i = 0; i < 3; i++) effects[i] = Make("Effect" + i, "Untagged", typeof(SpriteRenderer));
        effectBrick.GetComponent<EffectBrick>().effectDestroyBricks = effects;
        effectBrick.SetActive(true);

        shooter = Make("BallShooter", "Untagged", typeof(BallShooter)).GetComponent<BallShooter>();
        shooter.speed = 10;
        shooter.startPos = new Vector3(0, -4, 0);
        shooter.canRetrieve = true;
        var aim = Make("Aim", "Untagged");
        aim.transform.up = new Vector3(0.6f, 0.8f, 0);
        shooter.directionPreview = Make("DirectionPreview", "Untagged").transform;
        shooter.directionPreview.SetParent(aim.transform);
        shooter.BallContainer = Make("BallContainer", "Untagged");
        var game = Make("Game", "Untagged");
        game.SetActive(true);
        shooter.BallContainer.transform.SetParent(game.transform);
        // The ball prefab stays inactive, so its own Awake never runs. Its fields point at its own
        // SpriteRenderer and CircleCollider2D, and the stub's Instantiate maps such references
        // onto the copy's components, so each pooled ball gets its own avatar and collider.
        ballPrefab = Make("Ball", "Ball", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(BallController));
        var ball = ballPrefab.GetComponent<BallController>();
        ball.avatar = ballPrefab.GetComponent<SpriteRenderer>();
        ball.circleCollider = ballPrefab.GetComponent<CircleCollider2D>();
        ball.ballSpriteArr = new[] { new Sprite { name = "ball0" }, new Sprite { name = "ball1" } };
        ball.oneMoreBounce = new Sprite { name = "oneMoreBounce" };
        tempBallPrefab = shooter.tempBall = Make("TempBall", "TempBall", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(TempBallController));
        tempBallPrefab.GetComponent<TempBallController>().circleCollider = tempBallPrefab.GetComponent<CircleCollider2D>();
        shooter.gameObject.SetActive(true);

        gamePlay = Make("GamePlayHandler", "Untagged", typeof(GamePlayHandler)).GetComponent<GamePlayHandler>();
        gamePlay.txtBallNumber = Label("BallNumberText");
        gamePlay.BallNumber = gamePlay.txtBallNumber.gameObject;
        gamePlay.gameObject.SetActive(true);

        brick = Brick<BrickController>("Brick", 3, new Vector3(0, 2, 0));
        lockedBrick = Brick<BrickLock>("LockedBrick", 5, new Vector3(1, 3, 0));
        lockedBrick.sprLock = Make("Lock", "Untagged");
        lockedBrick.sprLock.SetActive(true);
        lockedBrick.gameObject.SetActive(true);
        brick.gameObject.SetActive(true);
        ironBrick = Thing("IronBrick", "IronBrick");
        destroyBrick = Thing("BrickDestroy", "BrickDestroy", typeof(BrickDestroyBallController)).GetComponent<BrickDestroyBallController>();
        star = Thing("Star", "Star");
        bonus = Thing("BrickBonus", "BrickBonus");
        moreBounce = Thing("BrickMoreBounce", "BrickMoreBounce");
        randomDirection = Thing("BrickRandomDirection", "BrickRandomDirection");
        x2Ball = Thing("Brickx2Ball", "Brickx2Ball");
        x2Ball.transform.position = new Vector3(-2, 1, 0);
        wall = Thing("Wall", "Wall");
        checkWall = Thing("CheckWall", "Untagged", typeof(CheckWall)).GetComponent<CheckWall>();
        checkWall.WallTag = "Wall";
        floor = Thing("Floor", "Floor", typeof(FloorDestroy));
        input = Thing("MobileInput", "Untagged", typeof(MobileInput)).GetComponent<MobileInput>();
    }

    /// <summary>
    /// An inactive object, so that fields can be set before it is activated.
    /// </summary>
    public static GameObject Make(string name, string tag, params Type[] components)
    {
        // The constructor leaves the object active, so it is switched off before any component is
        // added. AddComponent on an inactive object skips Awake, OnEnable and Start, so all three
        // wait for the caller's later SetActive(true).
        var go = new GameObject(name) { tag = tag };
        go.SetActive(false);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    static TextMeshPro Label(string name)
    {
        var go = Make(name, "Untagged", typeof(TextMeshPro));
        go.SetActive(true);
        return go.GetComponent<TextMeshPro>();
    }

    static GameObject Thing(string name, string tag, params Type[] components)
    {
        // The Collider2D goes first so that GetComponent<Collider2D>, as Pass uses it, finds this
        // one; the extra components are added while the object is still inactive and are woken
        // together by SetActive.
        var go = Make(name, tag, typeof(Collider2D));
        foreach (var type in components) go.AddComponent(type);
        go.SetActive(true);
        return go;
    }

    static T Brick<T>(string name, int health, Vector3 position) where T : BrickController
    {
        // T is BrickController or a subclass such as BrickLock. The object gets the Brick tag, its
        // health, its renderer and two already active health labels, but it is returned inactive
        // so the caller can set more fields first.
        var go = Make(name, "Brick", typeof(SpriteRenderer), typeof(Collider2D), typeof(T));
        go.transform.position = position;
        var brick = go.GetComponent<T>();
        brick.health = health;
        brick.spriteRenderer = go.GetComponent<SpriteRenderer>();
        brick.txtHealth = Label(name + "Health");
        brick.txtHealth2 = Label(name + "Health2");
        return brick;
    }

    /// <summary>
    /// Shoots a ball from the pool along the aim, as the shooter's touch would.
    /// </summary>
    public BallController Launch()
    {
        // Spawn either reuses a despawned copy or instantiates the inactive prefab at startPos,
        // then activates it, which sends OnEnable (and Awake and Start to a new copy). Velocity is
        // the ball's direction times shooter.speed, so a unit direction gives speed 10.
        var ball = SmartPool.Instance.Spawn(ballPrefab, shooter.startPos, Quaternion.identity).GetComponent<BallController>();
        ball.rigid.velocity = ball.direction * shooter.speed;
        return ball;
    }

    /// <summary>
    /// One frame, then a contact of the two bodies; normal points from other towards body.
    /// </summary>
    public static void Hit(GameObject body, GameObject other, Vector2 normal)
    {
        // Update goes to the body alone, before the contact. Each side then gets a Collision2D
        // naming the other, with the normal flipped for the second: a ball hitting a brick from
        // below with (0, -1) gives the brick (0, 1). SendMessage drops the messages of an inactive
        // side.
        body.SendMessage("Update", null);
        body.SendMessage("OnCollisionEnter2D", new Collision2D(other, normal));
        other.SendMessage("OnCollisionEnter2D", new Collision2D(body, normal * -1));
    }

    /// <summary>
    /// The two bodies overlap, at least one of them a trigger; the trigger hears of it first.
    /// </summary>
    public static void Pass(GameObject body, GameObject trigger)
    {
        // Each side receives the other's first Collider2D, which for a ball is its
        // CircleCollider2D. The body still hears of the overlap even if the trigger's handler
        // deactivates the trigger.
        trigger.SendMessage("OnTriggerEnter2D", body.GetComponent<Collider2D>());
        body.SendMessage("OnTriggerEnter2D", trigger.GetComponent<Collider2D>());
    }
}
