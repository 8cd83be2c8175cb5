/// <summary>
/// Event parameter for the grab button; LOSER recalls every ball in flight.
/// </summary>
public class GrapBallEvent : IEventParameterBase
{
	public BALL_STATE ballState;
	public GrapBallEvent(BALL_STATE ballState)
	{
		this.ballState = ballState;
	}
}
