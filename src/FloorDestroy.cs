/*
 * Handles objects that reach the floor trigger. Bonus bricks and stars go back to SmartPool. A
 * Brick or IronBrick reaching the floor ends the game, except in classic mode when the shooter can
 * still retrieve balls, where a continue dialog is shown instead.
 */
using UnityEngine;

public class FloorDestroy : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.CompareTag("BrickBonus") || coll.gameObject.CompareTag("BrickDestroy")
        || coll.gameObject.CompareTag("BrickRandomDirection") || coll.gameObject.CompareTag("Brickx2Ball")
        || coll.gameObject.CompareTag("Star"))
        {
            // None of these tags is Brick or IronBrick, so after the despawn the check below
            // returns.
            SmartPool.Instance.Despawn(coll.gameObject);
        }

        // Any other tag is ignored, so only ordinary and iron bricks lead to game over.
        if (!coll.gameObject.CompareTag("Brick") && !coll.gameObject.CompareTag("IronBrick"))
        {
            return;
        }

        // Classic mode offers a continue when the shooter can still retrieve balls; every other
        // mode ends the game at once.
        if (GameManager.Instance.modeGame == GameManager.MODE_GAME.CLASSIC)
        {
            if (BallShooter.Instance.canRetrieve)
            {
                ContinueDialog.Show();
            }
            else
            {
                GameManager.Instance.MakeGameOver();
            }
        }
        else
        {
            GameManager.Instance.MakeGameOver();
        }
    }
}
