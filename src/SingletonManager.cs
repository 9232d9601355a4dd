using UnityEngine;

/// <summary>
/// The scene's one T: found in the scene, or made on a new GameObject when the scene has none; found
/// afresh once the one it had is destroyed.
/// </summary>
public class SingletonManager<T> where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Object.FindObjectOfType<T>();
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return _instance;
        }
    }
}
