/*
 * Keeps one multicast delegate per parameter type: AddListener chains a handler on, RemoveListener
 * takes one off, and TriggerEvent invokes the chain with the raised parameter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands each raised event parameter to every handler listening for its type.
/// </summary>
public class EventManager : MonoSingleton<EventManager>
{
    private Dictionary<Type, Delegate> listeners = new Dictionary<Type, Delegate>();

    public void AddListener<T>(Action<T> handler) where T : IEventParameterBase
    {
        // For a type with no entry yet, handlers is null, and Combine(null, handler) is the
        // handler itself.
        listeners.TryGetValue(typeof(T), out var handlers);
        listeners[typeof(T)] = Delegate.Combine(handlers, handler);
    }

    public void RemoveListener<T>(Action<T> handler) where T : IEventParameterBase
    {
        if (listeners.TryGetValue(typeof(T), out var handlers))
        {
            listeners[typeof(T)] = Delegate.Remove(handlers, handler);
        }
    }

    public void TriggerEvent<T>(T eventParam) where T : IEventParameterBase
    {
        // The lookup key is the static T, not the runtime type of the parameter.
        if (listeners.TryGetValue(typeof(T), out var handlers))
        {
            (handlers as Action<T>)?.Invoke(eventParam);
        }
    }
}
