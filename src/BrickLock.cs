/*
 * Ignores ball collisions while locked; BrickLockEvent messages toggle the lock and its overlay,
 * and hits while unlocked go through BrickController's damage logic.
 */
using UnityEngine;

public class BrickLock : BrickController
{
    public bool isLock;
    public GameObject sprLock;

    private void OnEnable()
    {
        EventManager.Instance.AddListener<BrickLockEvent>(LockBrick);
        isLock = true;
        sprLock.SetActive(true);
        // Runs the base reset so health, labels and colour refresh as for a plain brick.
        base.OnEnable();
    }

    private void OnDisable()
    {
        EventManager.Instance.RemoveListener<BrickLockEvent>(LockBrick);
    }

    private void LockBrick(BrickLockEvent eventParam)
    {
        // A true isLock in the event unlocks the brick; false locks it again.
        if (eventParam.isLock)
        {
            isLock = false;
            sprLock.SetActive(false);
        }
        else
        {
            sprLock.SetActive(true);
            isLock = true;
        }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (!isLock)
            base.OnCollisionEnter2D(coll);
    }
}
