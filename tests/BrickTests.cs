/*
 * Checks brick behaviour through collisions and events: health and colour changes per hit,
 * breaking with a pooled effect, locking, the wall-check collider, floor outcomes and the victory
 * event. Hits are sent with GameScene.Hit and passes with GameScene.Pass, and lock and wall state
 * are toggled with EventManager events. Colours come from ColorManager's listColorBrick, indexed
 * by health.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BrickTests : SceneTest
{
    [Fact]
    public void BallHitsTakeHealthRecolourAndBreakTheBrickOnce()
    {
        // The effect is spawned and despawned first so the break has to reuse that pooled object,
        // which the final asserts then look at.
        var effect = SmartPool.Instance.Spawn(scene.effects[2], Vector3.zero, Quaternion.identity);
        SmartPool.Instance.Despawn(effect);
        var brick = scene.brick;
        brick.isTriangle = true;
        // Only ball contacts cost health; a wall touching the brick leaves it at 3.
        GameScene.Hit(scene.wall, brick.gameObject, new Vector2(0, 1));
        Assert.Equal(3, brick.health);

        var ball = scene.Launch();
        // A triangle brick updates both health labels, and each health value picks its own colour:
        // 2 gives (1, 0.5, 0), then 1 gives (1, 1, 0).
        GameScene.Hit(ball.gameObject, brick.gameObject, new Vector2(0, -1));
        Assert.Equal("2", brick.txtHealth.text);
        Assert.Equal("2", brick.txtHealth2.text);
        Assert.Equal(new Color(1, 0.5f, 0), brick.spriteRenderer.color);
        GameScene.Hit(ball.gameObject, brick.gameObject, new Vector2(0, -1));
        Assert.Equal(new Color(1, 1, 0), brick.spriteRenderer.color);
        GameScene.Hit(ball.gameObject, brick.gameObject, new Vector2(0, -1));
        // The third hit breaks the brick at 0 health; the fourth reaches an inactive brick and
        // must not break it again, so brickNumber drops only once, to 1.
        GameScene.Hit(ball.gameObject, brick.gameObject, new Vector2(0, -1));

        Assert.Equal(0, brick.health);
        Assert.False(brick.gameObject.activeSelf);
        Assert.Equal(1, scene.map.brickNumber);
        Assert.True(effect.activeSelf);
        // The effect is placed at the brick's position and tinted red.
        Near(0, 2, effect.transform.position);
        Assert.Equal(new Color(1, 0, 0), effect.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void RefreshSetsHealthAndChangeColorWrapsAround()
    {
        var brick = scene.brick;
        // Refresh sets health, both labels and the colour for that health; ChangeColor then steps
        // to the next list entry and wraps from the last to the first.
        brick.Refresh(5);
        Assert.Equal("5", brick.txtHealth2.text);
        Assert.Equal(new Color(0, 0, 1), brick.spriteRenderer.color);
        var colors = ColorManager.instance.listColorBrick;
        foreach (var expected in new[] { colors[1], colors[2], colors[0] })
        {
            brick.ChangeColor();
            Assert.Equal(expected, brick.spriteRenderer.color);
        }
    }

    [Fact]
    public void LockedBrickIgnoresHitsUntilUnlocked()
    {
        var locked = scene.lockedBrick;
        var ball = scene.Launch();
        // While locked, hits leave health at 5.
        GameScene.Hit(ball.gameObject, locked.gameObject, new Vector2(0, -1));
        Assert.Equal(5, locked.health);

        // Unlocking hides the lock sprite and lets the next hit take health from 5 to 4.
        EventManager.Instance.TriggerEvent(new BrickLockEvent(true));
        Assert.False(locked.sprLock.activeSelf);
        GameScene.Hit(ball.gameObject, locked.gameObject, new Vector2(0, -1));
        Assert.Equal(4, locked.health);

        EventManager.Instance.TriggerEvent(new BrickLockEvent(false));
        Assert.True(locked.sprLock.activeSelf);
        GameScene.Hit(ball.gameObject, locked.gameObject, new Vector2(0, -1));
        Assert.Equal(4, locked.health);

        EventManager.Instance.TriggerEvent(new BrickLockEvent(true));
        // Re-enabling the brick locks it again even after an unlock event.
        locked.gameObject.SetActive(false);
        locked.gameObject.SetActive(true);
        Assert.True(locked.isLock);
        Assert.True(locked.sprLock.activeSelf);
    }

    [Fact]
    public void WallCheckTurnsItsColliderOffAndOnUntilDestroyed()
    {
        var collider = scene.checkWall.GetComponent<Collider2D>();
        // Touching a brick leaves the wall check's collider on; touching a wall turns it off.
        GameScene.Pass(scene.checkWall.gameObject, scene.brick.gameObject);
        Assert.True(collider.enabled);
        GameScene.Pass(scene.checkWall.gameObject, scene.wall);
        Assert.False(collider.enabled);
        // A false BrickEvent leaves it off and a true one turns it back on.
        EventManager.Instance.TriggerEvent(new BrickEvent(false));
        Assert.False(collider.enabled);
        EventManager.Instance.TriggerEvent(new BrickEvent(true));
        Assert.True(collider.enabled);

        GameScene.Pass(scene.checkWall.gameObject, scene.wall);
        // Once the object is destroyed, a true BrickEvent no longer enables the collider.
        Object.Destroy(scene.checkWall.gameObject);
        EventManager.Instance.TriggerEvent(new BrickEvent(true));
        Assert.False(collider.enabled);
    }

    [Fact]
    public void FloorDespawnsSpecialsAndABrickOnItContinuesOrEndsTheGame()
    {
        // Each kind of special is despawned when it reaches the floor, without showing the
        // continue panel.
        foreach (var special in new[] { scene.star, scene.bonus, scene.destroyBrick.gameObject, scene.randomDirection, scene.x2Ball })
        {
            GameScene.Pass(special, scene.floor);
            Assert.False(special.activeSelf);
        }
        Assert.False(scene.continuePanel.activeSelf);

        // A brick on the floor shows the continue offer while canRetrieve is set and does not end
        // the game.
        GameScene.Pass(scene.brick.gameObject, scene.floor);
        Assert.True(scene.continuePanel.activeSelf);
        Assert.False(scene.gameManager.isGameOver);

        scene.shooter.canRetrieve = false;
        // Without retrieval the game-over panel is shown instead.
        GameScene.Pass(scene.ironBrick, scene.floor);
        Assert.True(scene.gameManager.gameOverPanel.activeSelf);

        scene.gameManager.isGameOver = false;
        scene.shooter.canRetrieve = true;
        // In survival mode a brick on the floor ends the game even with retrieval allowed.
        scene.gameManager.modeGame = GameManager.MODE_GAME.SURVIVAL;
        GameScene.Pass(scene.brick.gameObject, scene.floor);
        Assert.True(scene.gameManager.isGameOver);
    }

    [Fact]
    public void DestroyingTheLastBrickRaisesVictory()
    {
        var raised = new List<MapEvent>();
        EventManager.Instance.AddListener<MapEvent>(raised.Add);
        var ball = scene.Launch();
        scene.brick.Refresh(1);
        // Breaking this brick raises no event while the locked brick still stands.
        GameScene.Hit(ball.gameObject, scene.brick.gameObject, new Vector2(0, -1));
        Assert.Empty(raised);

        EventManager.Instance.TriggerEvent(new BrickLockEvent(true));
        scene.lockedBrick.Refresh(1);
        GameScene.Hit(ball.gameObject, scene.lockedBrick.gameObject, new Vector2(0, -1));
        // Breaking the last brick raises exactly one MapEvent, with state VICTORY.
        Assert.Equal(MapEvent.MAP_STATE.VICTORY, Assert.Single(raised).currentState);

        Object.Destroy(EventManager.Instance.gameObject); // as a scene change does
        // After its object is destroyed, EventManager.Instance must still be available.
        Assert.True(EventManager.Instance != null);
    }
}
