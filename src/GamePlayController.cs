using UnityEngine;

public class GamePlayController : MonoSingleton<GamePlayController>
{
    /// <summary>
    /// Draws the ball count, the one game-screen label GamePlayHandler.Start does not draw itself.
    /// </summary>
    public void SetText()
    {
        GamePlayHandler.Instance.UpdateUIBallNumber(BallShooter.Instance.ballNumber);
    }
}
