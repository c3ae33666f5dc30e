/*
 * Keeps the first object carrying this component across scene loads and destroys any later copies
 * at once.
 */
using UnityEngine;

public class KeepContainerAlive : MonoBehaviour
{
    private static bool objectCreated = false;
    void Awake()
    {
        if(!objectCreated)
        {
            objectCreated = true;
            DontDestroyOnLoad(gameObject);
        }
        else
            DestroyImmediate(gameObject);
    }
}
