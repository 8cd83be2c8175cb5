using System;
using UnityEngine;

/// <summary>
/// Where balls start from and come back to; counts the balls in the air, and the round ends when the
/// last one leaves it.
/// </summary>
public class BallShooter : MonoSingleton<BallShooter>
{
    public float speed;
    public Transform directionPreview;
    public Vector3 startPos;
    public GameObject tempBall;
    public GameObject BallContainer;
    public bool canRetrieve;
    public int ballNumber;
    public int ballOnAir;

    public static event Action OnDestroyBrickDestroyBall;

    /// <summary>
    /// Set when a round ends, so only the first landing of the next round moves the start.
    /// </summary>
    private bool isFirstLanding = true;

    public void AddBallOnAir()
    {
        ballOnAir++;
    }

    public void RemoveBallOnAir()
    {
        ballOnAir--;
        if (ballOnAir == 0)
        {
            isFirstLanding = true;
            OnDestroyBrickDestroyBall?.Invoke();
        }
    }

    public void GetFirstPos(Vector3 landingPos)
    {
        if (isFirstLanding)
        {
            startPos = new Vector3(landingPos.x, startPos.y, startPos.z);
            isFirstLanding = false;
        }
    }

    public void AddBallNumber()
    {
        ballNumber++;
        GamePlayHandler.Instance.UpdateUIBallNumber(ballNumber);
    }
}
