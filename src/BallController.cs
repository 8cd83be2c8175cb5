/*
 * Drives a pooled launched ball. Each enable resets its state, registers it with BallShooter as
 * airborne and subscribes to the grab event, and each disable undoes both. Update keeps copying
 * the rigidbody velocity into direction, and the collision handler reflects that saved value
 * across the contact normal to bounce off bricks and walls. Touching the floor normally freezes
 * the ball for 0.1 seconds, then tweens it to BallShooter.startPos and returns it to SmartPool,
 * unless a more-bounce brick has granted one extra floor bounce. Trigger bricks add balls, collect
 * stars, spawn temporary balls, redirect the ball or remove it.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;


public class BallController : MonoBehaviour
{
    public Rigidbody2D rigid;
    /// <summary>
    /// Velocity sampled each frame; the collision code reflects this saved value rather than the
    /// rigidbody's current velocity.
    /// </summary>
    public Vector3 direction;
    public bool isOnGround;
    public Sprite[] ballSpriteArr;
    public SpriteRenderer avatar;
    public CircleCollider2D circleCollider;

    public Sprite oneMoreBounce;
    /// <summary>
    /// Set by a more-bounce trigger and used up by the next floor contact, which then bounces
    /// instead of landing.
    /// </summary>
    public bool isMoreBounce = false;

    public Vector3 reflectDirection;

    private GameObject goTemp;
    /// <summary>
    /// Blocks a second spawn from the same x2 brick; it is cleared on any collision or any other
    /// trigger, so one x2 contact spawns one extra ball.
    /// </summary>
    private bool isTouchX2Ball;
    private float speed;
    /// <summary>
    /// Limits the more-bounce effect to one trigger per launch; only OnEnable clears it.
    /// </summary>
    private bool isTouchMoreBounce = false;
    private void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
        // Cached once per instance, while the bounce checks read BallShooter.speed live, so the
        // two can differ if the shooter's speed changes later.
        speed = BallShooter.Instance.speed;
    }

    private void TouchFloor()
    {
        rigid.velocity = new Vector2(0, 0);
    }

    private void Update()
    {
        direction = rigid.velocity;
    }

    void OnEnable()
    {
        isTouchMoreBounce = false;
        InitSkin();
        isMoreBounce = false;
        EventManager.Instance.AddListener<GrapBallEvent>(OnBtnGrabBallClick);
        // Taken from the aim preview's parent up axis, so a freshly fired ball has a direction
        // before Update first samples the velocity.
        direction = BallShooter.Instance.directionPreview.parent.up.normalized;
        isOnGround = true;
        isTouchX2Ball = false;
        circleCollider.enabled = true;
        // Paired with RemoveBallOnAir in OnDisable so the shooter's airborne count stays balanced
        // across pool reuse.
        BallShooter.Instance.AddBallOnAir();
        rigid.simulated = true;
        rigid.isKinematic = false;
    }


    void OnDisable()
    {
        BallShooter.Instance.RemoveBallOnAir();
        EventManager.Instance.RemoveListener<GrapBallEvent>(OnBtnGrabBallClick);
    }



    Vector2 Bounce(Vector2 normal)
    {
        return Vector2.Reflect(direction, normal);
    }

    public void InitSkin()
    {
        // PlayerPrefs.GetInt returns 0 when the key is missing, so the first sprite is the default
        // skin; the saved index must fall inside the array.
        avatar.sprite = ballSpriteArr[PlayerPrefs.GetInt("IdEquipt")];
        // Resets to opaque white, undoing the magenta tint a more-bounce brick applies.
        avatar.color = new Color32(255, 255, 255, 255);
        var scale = GameManager.Instance.radiusBallSelecting;
        transform.localScale = new Vector3(scale, scale, 1);
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        isTouchX2Ball = false;
        if (coll.gameObject.CompareTag("Brick") || coll.gameObject.CompareTag("IronBrick"))
        {
            SoundController.Instance.PlayEffect(SoundController.Instance.hitBirck);
        }
        if (coll.gameObject.CompareTag("Brick") || coll.gameObject.CompareTag("Wall"))
        {
            isOnGround = false;
        }
        if (coll.gameObject.CompareTag("Floor"))
        {
            BallShooter.Instance.GetFirstPos(transform.position);
            if (isMoreBounce)
            {
                rigid.velocity = Bounce(coll.contacts[0].normal);
                // Slow reflections get a boost: with speed 10, a reflected magnitude of 3 becomes
                // 3 × 10 / 2 = 15, while a reflection already at 10 or more is kept.
                if (rigid.velocity.magnitude < BallShooter.Instance.speed)
                {
                    rigid.velocity = rigid.velocity * speed / 2;
                }
                // Grants only one extra bounce, so the next floor contact lands the ball.
                isMoreBounce = false;
            }
            else
            {
                // Static for 0.1 seconds holds the ball where it landed; the coroutine then
                // restores dynamic physics before sending it home.
                rigid.bodyType = RigidbodyType2D.Static;
                StartCoroutine(ChangeDynamicBody());
            }
        }
        else
        {
            rigid.velocity = Bounce(coll.contacts[0].normal);
            if (rigid.velocity.magnitude < BallShooter.Instance.speed)
            {
                rigid.velocity = rigid.velocity * speed / 2;
            }
        }
    }

    IEnumerator ChangeDynamicBody()
    {
        yield return new WaitForSeconds(0.1f);
        rigid.bodyType = RigidbodyType2D.Dynamic;
        TouchFloor();
        // The tween ends in a despawn, so OnDisable takes the ball off the airborne count.
        GrabBall();

        isOnGround = true;
    }

    private void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("Floor"))
        {
        }
    }

    public void OnBtnGrabBallClick(GrapBallEvent eventParam)
    {
        if (eventParam.ballState == BALL_STATE.LOSER)
        {
            // Collider off so the ball passes through bricks while tweening back.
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

    private void OnTriggerEnter2D(Collider2D coll)
    {
        isOnGround = false;
        if (!coll.gameObject.CompareTag("Brickx2Ball")) isTouchX2Ball = false;
        if (!coll.gameObject.CompareTag("Floor") && !coll.gameObject.CompareTag("Star")
            && !coll.gameObject.CompareTag("BrickBonus"))
        {
            SoundController.Instance.PlayEffect(SoundController.Instance.hitSpecialBrick);
        }
        if (coll.gameObject.CompareTag("BrickBonus"))
        {
            SoundController.Instance.PlayEffect(SoundController.Instance.hitStar);
            BallShooter.Instance.AddBallNumber();
            coll.gameObject.SetActive(false);
        }
        if (coll.gameObject.CompareTag("BrickMoreBounce") && !isTouchMoreBounce)
        {
            avatar.sprite = oneMoreBounce;
            avatar.color = new Color32(255, 4, 255, 255);
            isMoreBounce = true;
            isTouchMoreBounce = true;
        }

        if (coll.gameObject.CompareTag("BrickDestroy"))
        {
            // Despawn runs OnDisable, so the ball drops out of the airborne count at once.
            SmartPool.Instance.Despawn(gameObject);
        }
        if (coll.gameObject.CompareTag("BrickRandomDirection"))
        {
            // x runs from -0.7 to 0.7 and y from 0.7 to 0.9, so the new heading always points
            // upward, with a magnitude of 0.7 to about 1.14 times speed.
            rigid.velocity = new Vector2(Random.Range(-.7f, .7f), Random.Range(.7f, .9f)) * BallShooter.Instance.speed;
        }
        if (coll.gameObject.CompareTag("Brickx2Ball") && !isTouchX2Ball)
        {
            goTemp = SmartPool.Instance.Spawn(BallShooter.Instance.tempBall, coll.transform.position, Quaternion.identity);
            goTemp.transform.SetParent(BallShooter.Instance.BallContainer.transform.parent);
            isTouchX2Ball = true;
        }

        if (coll.gameObject.CompareTag("Star"))
        {
            SoundController.Instance.PlayEffect(SoundController.Instance.hitStar);
            GameManager.Instance.AddNumberStar();
            GameManager.Instance.AddNumberStarOneRound();
            coll.gameObject.SetActive(false);
        }
    }
}
