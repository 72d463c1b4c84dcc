using UnityEngine;

/// <summary>
/// Persistent singleton holding the music source and the win and lose clips.
/// </summary>
public class MusicManager : MonoBehaviour
{
    public static MusicManager _instance;

    public AudioSource _audio;
    public AudioClip _winClip;
    public AudioClip _loseClip;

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

    public void PlayWin() { _audio.PlayOneShot(_winClip); }

    public void PlayLose() { _audio.PlayOneShot(_loseClip); }
}
