/*
 * Event payload that carries a map state, which can only be VICTORY.
 */
using UnityEngine;

public class MapEvent : IEventParameterBase
{
	public enum MAP_STATE
	{
		VICTORY = 0
	}
	public MAP_STATE currentState;
	public MapEvent(MAP_STATE eventState)
	{
		this.currentState = eventState;
	}
}
