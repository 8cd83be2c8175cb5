/*
 * Lazy singleton base for components. Instance returns the cached object, or else finds one in the
 * scene, or else creates a GameObject named after the type that carries the component. Quitting
 * the application clears the cache.
 */
using UnityEngine;

public abstract class MonoSingleton <T>: MonoBehaviour where T : MonoSingleton<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            instance = instance != null ? instance : (FindObjectOfType(typeof(T)) as T);
            instance = instance ?? new GameObject (typeof(T).ToString(), typeof (T)).GetComponent<T>();
            return instance;
        }
    }

    void OnApplicationQuit()
    {
        instance = null;
    }
}
