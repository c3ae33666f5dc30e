using UnityEngine;

/// <summary>
/// Base of the game's managers: Instance is the scene's object of type T, found on first use and
/// found again once the one found before is destroyed.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
