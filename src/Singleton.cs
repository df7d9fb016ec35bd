using UnityEngine;

/// <summary>
/// Gives the one active T in the scene. The instance is looked up again once its object is
/// destroyed, so a newly loaded scene hands out its own.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            // A destroyed object compares equal to null.
            if (s_Instance == null)
            {
                s_Instance = (T)FindObjectOfType(typeof(T));
            }
            return s_Instance;
        }
    }
}
