/// <summary>
/// Implemented by every parameter the event manager carries; handlers are chosen by its type.
/// </summary>
public interface IEventParameterBase
{
}
