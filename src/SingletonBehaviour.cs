/*
 * Subclasses get a static Instance set by the first one to awake, and later copies destroy their
 * whole GameObject. Only the registered instance runs SingletonAwake and SingletonDestroy.
 */
using UnityEngine;


/// <summary>
/// Provides a singleton interface for components inheriting from MonoBehaviour.
/// Destroys other instances of the component if one already exists.
/// </summary>
public abstract class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance
    {
        get;
        private set;
    }

    protected void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this as T;
            SingletonAwake();
        }
    }

    protected void OnDestroy()
    {
        if (Instance == this)
        {
            SingletonDestroy();
            // Clearing Instance lets a later object register as the new singleton.
            Instance = null;
        }
    }


    // override / hide the standard events to call from Awake/OnDestroy
    protected virtual void SingletonAwake()
    {

    }

    protected virtual void SingletonDestroy()
    {

    }
}
