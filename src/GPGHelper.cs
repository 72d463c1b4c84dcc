using UnityEngine;

/// <summary>
/// Persistent singleton that signs in to the games service at start; _isConnected tells whether it
/// succeeded.
/// </summary>
public class GPGHelper : MonoBehaviour
{
    public static GPGHelper _instance;

    public bool _isConnected = false;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        Social.localUser.Authenticate((bool success) => { _isConnected = success; });
    }
}
