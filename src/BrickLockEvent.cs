/// <summary>
/// Event parameter for locked bricks; isLock true unlocks them, false locks them again.
/// </summary>
public class BrickLockEvent : IEventParameterBase
{
	public bool isLock;
	public BrickLockEvent(bool isLock)
	{
		this.isLock = isLock;
	}
}
