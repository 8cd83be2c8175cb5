/// <summary>
/// State carried by a GrapBallEvent; LOSER is the state the balls react to.
/// </summary>
public enum BALL_STATE
{
	LOSER = 0
}
