using UnityEngine;

/// <summary>
/// One object for the whole game: made the first time it is asked for, on a new GameObject named
/// after T, and kept across scene loads.
/// </summary>
public class UnityGlobalObject<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T GetInstance()
    {
        if (_instance == null)
        {
            GameObject obj = new GameObject(typeof(T).Name);
            DontDestroyOnLoad(obj);
            _instance = obj.AddComponent<T>();
        }
        return _instance;
    }
}
