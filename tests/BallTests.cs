/*
 * Checks how launched and temporary balls react to contacts by driving collisions and trigger
 * passes through GameScene.Hit and GameScene.Pass and then reading velocity, flags, the shooter's
 * counters and the sounds played. Velocity asserts follow a reflection about the contact normal,
 * with slow balls scaled up. Round logic is checked through shooter.startPos and ballOnAir. A
 * launched ball moves at (6, 8), from direction (0.6, 0.8) and speed 10. Pooled reuse through
 * SmartPool and the LOSER recall event are covered as well.
 */
using UnityEngine;
using Xunit;

public class BallTests : SceneTest
{
    [Fact]
    public void BallReflectsOffBricksAndWallsAndSpeedsUpWhenSlow()
    {
        var ball = scene.Launch();
        // Reflecting (6, 8) about the normal (0, -1) flips y, giving (6, -8); a brick hit also
        // clears isOnGround and plays hitBirck.
        GameScene.Hit(ball.gameObject, scene.brick.gameObject, new Vector2(0, -1));
        Near(6, -8, ball.rigid.velocity);
        Assert.False(ball.isOnGround);
        Assert.Equal(new[] { scene.sound.hitBirck }, Played);

        ball.isOnGround = true;
        // Speed here is 0.5. Reflecting about (0, 1) gives (0.3, 0.4), and the slow ball is then
        // scaled by 5 to (1.5, 2), with isOnGround left set and one more sound played.
        ball.rigid.velocity = new Vector2(0.3f, -0.4f);
        GameScene.Hit(ball.gameObject, scene.ironBrick, new Vector2(0, 1));
        Near(1.5f, 2, ball.rigid.velocity);
        Assert.True(ball.isOnGround);
        Assert.Equal(2, Played.Count);

        // (1.5, 2) still has speed 2.5, so the reflected (-1.5, 2) is scaled by 5 again to (-7.5,
        // 10); wall hits play no sound but clear isOnGround.
        GameScene.Hit(ball.gameObject, scene.wall, new Vector2(-1, 0));
        Near(-7.5f, 10, ball.rigid.velocity);
        Assert.False(ball.isOnGround);
        Assert.Equal(2, Played.Count);
    }

    [Fact]
    public void FirstLandingOfARoundMovesTheStartAndBallsComeBack()
    {
        var first = scene.Launch();
        var second = scene.Launch();
        first.transform.position = new Vector3(2, -4, 0);
        // The first ball to land in a round sets startPos to where it lands, then deactivates and
        // lowers ballOnAir from 2 to 1.
        GameScene.Hit(first.gameObject, scene.floor, new Vector2(0, 1));
        Near(2, -4, scene.shooter.startPos);
        Near(2, -4, first.transform.position);
        Assert.False(first.gameObject.activeSelf);
        Assert.Equal(1, scene.shooter.ballOnAir);

        second.transform.position = new Vector3(-1, -4, 0);
        // Later landings in the same round snap to the stored start and do not move it.
        GameScene.Hit(second.gameObject, scene.floor, new Vector2(0, 1));
        Near(2, -4, scene.shooter.startPos);
        Near(2, -4, second.transform.position);
        Assert.Equal(0, scene.shooter.ballOnAir);

        // With ballOnAir back at 0, a new round begins, so this landing moves the start again.
        var next = scene.Launch();
        next.transform.position = new Vector3(-3, -4, 0);
        GameScene.Hit(next.gameObject, scene.floor, new Vector2(0, 1));
        Near(-3, -4, scene.shooter.startPos);
    }

    [Fact]
    public void OneMoreBounceTurnsTheFirstFloorHitOnceAFlight()
    {
        var ball = scene.Launch();
        GameScene.Pass(ball.gameObject, scene.moreBounce);
        // The colour is compared through Color32 so that byte rounding matches the ball's own
        // value.
        Assert.Same(ball.oneMoreBounce, ball.avatar.sprite);
        Assert.Equal((Color)new Color32(255, 4, 255, 255), ball.avatar.color);
        Assert.Equal(new[] { scene.sound.hitSpecialBrick }, Played);

        ball.rigid.velocity = new Vector2(6, -8);
        // With the bounce armed, the floor reflects (6, -8) to (6, 8) and keeps the ball flying,
        // and using the bounce clears the flag.
        GameScene.Hit(ball.gameObject, scene.floor, new Vector2(0, 1));
        Near(6, 8, ball.rigid.velocity);
        Assert.True(ball.gameObject.activeSelf);
        Assert.False(ball.isMoreBounce);

        // A second pass in the same flight does not re-arm it, so the next floor hit lands the
        // ball.
        GameScene.Pass(ball.gameObject, scene.moreBounce);
        Assert.False(ball.isMoreBounce);
        GameScene.Hit(ball.gameObject, scene.floor, new Vector2(0, 1));
        Assert.False(ball.gameObject.activeSelf);
    }

    [Fact]
    public void BallCollectsBonusesAndStars()
    {
        int stars = Storage.GetStar();
        var ball = scene.Launch();
        // A bonus raises the ball-number text and deactivates the bonus; it plays hitStar, the
        // same clip as a star.
        GameScene.Pass(ball.gameObject, scene.bonus);
        Assert.Equal("1", scene.gamePlay.txtBallNumber.text);
        Assert.False(scene.bonus.activeSelf);

        // A star adds one to the stored total, the displayed total and the per-round count.
        GameScene.Pass(ball.gameObject, scene.star);
        Assert.Equal(stars + 1, Storage.GetStar());
        Assert.Equal((stars + 1).ToString(), scene.gameManager.txtNumberStar.text);
        Assert.Equal(1, scene.gameManager.numberStarOneRound);
        Assert.False(scene.star.activeSelf);
        Assert.Equal(new[] { scene.sound.hitStar, scene.sound.hitStar }, Played);
    }

    [Fact]
    public void SpecialBricksTurnSplitAndDestroyTheBall()
    {
        var ball = scene.Launch();
        // A random turn keeps x within [-7, 7] and y within [7, 9], so the ball always leaves
        // going up.
        GameScene.Pass(ball.gameObject, scene.randomDirection);
        var v = ball.rigid.velocity;
        Assert.InRange(v.x, -7, 7);
        Assert.InRange(v.y, 7, 9);

        GameScene.Pass(ball.gameObject, scene.x2Ball);
        // The second split pass in one flight adds no ball, so ballOnAir is 2, not 3.
        GameScene.Pass(ball.gameObject, scene.x2Ball);
        Assert.Equal(2, scene.shooter.ballOnAir);
        var temp = Object.FindObjectOfType(typeof(TempBallController)) as TempBallController;
        // The temporary ball appears at (-2, 1) and is parented beside BallContainer, not inside
        // it.
        Near(-2, 1, temp.transform.position);
        Assert.Same(scene.shooter.BallContainer.transform.parent, temp.transform.parent);
        // A wall hit re-arms splitting, so the next x2Ball pass adds a third ball.
        GameScene.Hit(ball.gameObject, scene.wall, new Vector2(1, 0));
        GameScene.Pass(ball.gameObject, scene.x2Ball);
        Assert.Equal(3, scene.shooter.ballOnAir);

        GameScene.Pass(ball.gameObject, scene.destroyBrick.gameObject);
        Assert.False(ball.gameObject.activeSelf);
        Assert.Equal(2, scene.shooter.ballOnAir);
        // Every special pass plays hitSpecialBrick, including the split pass that added nothing:
        // one turn, three x2Ball passes and one destroy make 5.
        Assert.Equal(5, Played.FindAll(clip => clip == scene.sound.hitSpecialBrick).Count);
    }

    [Fact]
    public void SpawnResetsTheFlightAndDespawnStopsCountingAndListening()
    {
        // The equipped sprite index is read at spawn, so changing it after Launch does not alter
        // the ball.
        PlayerPrefs.SetInt("IdEquipt", 1);
        var ball = scene.Launch();
        GameScene.Pass(ball.gameObject, scene.moreBounce);
        scene.gameManager.radiusBallSelecting = 0.5f;
        // Despawning lowers ballOnAir, and the despawned ball no longer reacts to LOSER, so its
        // collider stays enabled.
        SmartPool.Instance.Despawn(ball.gameObject);
        Assert.Equal(0, scene.shooter.ballOnAir);
        EventManager.Instance.TriggerEvent(new GrapBallEvent(BALL_STATE.LOSER));
        Assert.True(ball.circleCollider.enabled);

        // Launch reuses the pooled object, and spawning resets sprite, colour, bounce flag,
        // direction and ground flag.
        Assert.Same(ball, scene.Launch());
        PlayerPrefs.SetInt("IdEquipt", 0);
        Assert.Same(ball.ballSpriteArr[1], ball.avatar.sprite);
        Assert.Equal(new Color(1, 1, 1), ball.avatar.color);
        Assert.False(ball.isMoreBounce);
        // The scale comes from radiusBallSelecting, so 0.5 gives a localScale of 0.5.
        Near(0.5f, 0.5f, ball.transform.localScale);
        Near(0.6f, 0.8f, ball.direction);
        Assert.True(ball.isOnGround);
        Assert.Equal(1, scene.shooter.ballOnAir);
    }

    [Fact]
    public void LoserRecallsBallsAndTemporaryBalls()
    {
        var ball = scene.Launch();
        GameScene.Pass(ball.gameObject, scene.x2Ball);
        var temp = Object.FindObjectOfType(typeof(TempBallController)) as TempBallController;
        ball.transform.position = new Vector3(3, 3, 0);
        // LOSER recalls real and temporary balls alike, disabling each collider, deactivating it
        // and moving it to (0, -4).
        EventManager.Instance.TriggerEvent(new GrapBallEvent(BALL_STATE.LOSER));
        foreach (var collider in new[] { ball.circleCollider, temp.circleCollider })
        {
            Assert.False(collider.enabled);
            Assert.False(collider.gameObject.activeSelf);
            Near(0, -4, collider.transform.position);
        }
        Assert.Equal(0, scene.shooter.ballOnAir);
    }

    [Fact]
    public void TemporaryBallFliesBouncesCollectsAndIsDespawned()
    {
        var temp = SmartPool.Instance.Spawn(scene.tempBallPrefab, Vector3.zero, Quaternion.identity);
        var rigid = temp.GetComponent<Rigidbody2D>();
        // Temporary balls spawn at half the launched size of 0.5, already moving upward, and count
        // toward ballOnAir.
        Near(0.25f, 0.25f, temp.transform.localScale);
        Assert.InRange(rigid.velocity.y, 7, 9);
        Assert.Equal(1, scene.shooter.ballOnAir);

        rigid.velocity = new Vector2(6, 8);
        // A brick hit reflects the temporary ball exactly as a launched one and takes one health
        // from 3 to 2.
        GameScene.Hit(temp, scene.brick.gameObject, new Vector2(0, -1));
        Near(6, -8, rigid.velocity);
        Assert.Equal(2, scene.brick.health);
        GameScene.Pass(temp, scene.bonus);
        GameScene.Pass(temp, scene.star);
        Assert.Equal("1", scene.gamePlay.txtBallNumber.text);
        Assert.False(scene.star.activeSelf);
        GameScene.Pass(temp, scene.randomDirection);
        Assert.InRange(rigid.velocity.y, 7, 9);
        Assert.Equal(new[] { scene.sound.hitBirck, scene.sound.hitStar, scene.sound.hitStar, scene.sound.hitSpecialBrick }, Played);

        // On the floor a temporary ball despawns instead of landing, and ballOnAir drops back to
        // 0.
        GameScene.Hit(temp, scene.floor, new Vector2(0, 1));
        Assert.False(temp.activeSelf);
        Assert.Equal(0, scene.shooter.ballOnAir);
        // The pool hands back the same object, which a destroy brick despawns again.
        Assert.Same(temp, SmartPool.Instance.Spawn(scene.tempBallPrefab, Vector3.zero, Quaternion.identity));
        GameScene.Pass(temp, scene.destroyBrick.gameObject);
        Assert.False(temp.activeSelf);
    }

    [Fact]
    public void DestroyBallBrickGoesAtRoundEndOnlyIfABallPassed()
    {
        var first = scene.Launch();
        // A round that ends with no ball through the destroy brick leaves it in place.
        GameScene.Hit(first.gameObject, scene.floor, new Vector2(0, 1));
        Assert.True(scene.destroyBrick.gameObject.activeSelf);

        first = scene.Launch();
        var second = scene.Launch();
        // Passing the destroy brick removes the ball but not the brick; the brick goes only when
        // the round ends with the second landing.
        GameScene.Pass(first.gameObject, scene.destroyBrick.gameObject);
        Assert.True(scene.destroyBrick.gameObject.activeSelf);
        GameScene.Hit(second.gameObject, scene.floor, new Vector2(0, 1));
        Assert.False(scene.destroyBrick.gameObject.activeSelf);
    }
}
