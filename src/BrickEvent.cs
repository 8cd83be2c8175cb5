/// <summary>
/// Event parameter for wall checks; isOnCollider true turns their colliders back on.
/// </summary>
public class BrickEvent : IEventParameterBase
{
	public bool isOnCollider;
	public BrickEvent(bool isOnCollider)
	{
		this.isOnCollider = isOnCollider;
	}
}
