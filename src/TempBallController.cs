/*
 * Drives a pooled extra ball spawned by x2 bricks. On enable it scales to the selected radius,
 * launches upward at a random angle, counts itself airborne with BallShooter and subscribes to the
 * grab event. It bounces like the main ball by reflecting its last sampled velocity, but is
 * despawned as soon as it touches the floor. Trigger bricks add balls, collect stars, redirect it
 * or remove it, and a loser grab tweens it to the start position first.
 */
using DG.Tweening;
using UnityEngine;

public class TempBallController : MonoBehaviour
{
    public Vector3 direction;
    public CircleCollider2D circleCollider;

    /// <summary>
    /// Cached shooter speed used in the slow-bounce boost.
    /// </summary>
    private float speed;
    private Rigidbody2D rigid;

    private void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
        speed = BallShooter.Instance.speed;
    }

    private void Update()
    {
        // Saved each frame because the collision handler reflects this value rather than the
        // current velocity.
        direction = rigid.velocity;
    }


    void OnEnable()
    {
        var scale = GameManager.Instance.radiusBallSelecting;
        transform.localScale = new Vector3(scale, scale, 1);
        // Uses the same range as the random-direction brick: x within ±0.7 and y from 0.7 to 0.9,
        // times shooter speed, so the launch always goes upward.
        rigid.velocity = new Vector2(Random.Range(-.7f, .7f), Random.Range(.7f, .9f)) * BallShooter.Instance.speed;
        direction = rigid.velocity;
        circleCollider.enabled = true;
        BallShooter.Instance.AddBallOnAir();
        EventManager.Instance.AddListener<GrapBallEvent>(OnBtnGrabBallClick);
    }

    void OnDisable()
    {
        BallShooter.Instance.RemoveBallOnAir();
        EventManager.Instance.RemoveListener<GrapBallEvent>(OnBtnGrabBallClick);
    }


    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("Brick") || coll.gameObject.CompareTag("IronBrick"))
        {
            SoundController.Instance.PlayEffect(SoundController.Instance.hitBirck);
        }
        if (coll.gameObject.CompareTag("Floor"))
        {
            // The floor ends a temporary ball at once, with no landing delay or tween back.
            SmartPool.Instance.Despawn(gameObject);
        }
        else
        {
            rigid.velocity = Bounce(coll.contacts[0].normal);
            // With speed 10, a reflected magnitude of 2 becomes 2 × 10 / 2 = 10.
            if (rigid.velocity.magnitude < BallShooter.Instance.speed)
            {
                rigid.velocity = rigid.velocity * speed / 2;
            }
        }
    }

    Vector2 Bounce(Vector2 normal)
    {
        return Vector2.Reflect(direction, normal);
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (!coll.gameObject.CompareTag("Floor") && !coll.gameObject.CompareTag("Star")
            && !coll.gameObject.CompareTag("BrickBonus"))
        {
            SoundController.Instance.PlayEffect(SoundController.Instance.hitSpecialBrick);
        }
        if (coll.gameObject.CompareTag("BrickBonus"))
        {
            SoundController.Instance.PlayEffect(SoundController.Instance.hitStar);
            coll.gameObject.SetActive(false);
            BallShooter.Instance.AddBallNumber();
        }

        if (coll.gameObject.CompareTag("BrickRandomDirection"))
        {
            rigid.velocity = new Vector2(Random.Range(-.7f, .7f), Random.Range(.7f, .9f)) * BallShooter.Instance.speed;
        }
        if (coll.gameObject.CompareTag("BrickDestroy"))
        {
            // Despawn runs OnDisable, which lowers the airborne count and unsubscribes.
            SmartPool.Instance.Despawn(gameObject);
        }
        if (coll.gameObject.CompareTag("Star"))
        {
            SoundController.Instance.PlayEffect(SoundController.Instance.hitStar);
            GameManager.Instance.AddNumberStar();
            GameManager.Instance.AddNumberStarOneRound();
            coll.gameObject.SetActive(false);
        }
    }
    public void OnBtnGrabBallClick(GrapBallEvent eventParam)
    {
        if (eventParam.ballState == BALL_STATE.LOSER)
        {
            // Disabling the collider lets the ball cross bricks on its way back to the start
            // position.
            circleCollider.enabled = false;
            GrabBall();
        }
    }

    public void GrabBall()
    {
        transform.DOMove(new Vector3(BallShooter.Instance.startPos.x, BallShooter.Instance.startPos.y, 0), 0.3f).OnComplete(() =>
        {
            SmartPool.Instance.Despawn(gameObject);
        });
    }
}
