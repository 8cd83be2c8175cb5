/*
 * Marks itself when a ball passes through. When BallShooter raises its static destroy event, it
 * despawns after 0.01 seconds, but only if a ball touched it since the last enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BrickDestroyBallController : MonoBehaviour
{
    public bool isTouchByBall;

    public void Destroy()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(.01f);
        if (isTouchByBall)
        {
            SmartPool.Instance.Despawn(gameObject);
        }
    }

    private void OnEnable()
    {
        isTouchByBall = false;
        // Subscribed only while enabled, so pooled copies drop out of the event.
        BallShooter.OnDestroyBrickDestroyBall += Destroy;
    }

    private void OnDisable()
    {
        BallShooter.OnDestroyBrickDestroyBall -= Destroy;
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.CompareTag("Ball"))
        {
            isTouchByBall = true;
        }
    }
}
