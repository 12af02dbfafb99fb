using UnityEngine;

/// <summary>
/// Lazy singleton: the scene's component of type T, or a new one on its own object when the
/// scene has none.
/// </summary>
public class GenericSingletonClass<T> : MonoBehaviour where T : Component
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }

    public virtual void Awake()
    {
        if (instance == null)
        {
            instance = this as T;
        }
    }
}
