/*
 * Plays the game's sound effects through two AudioSource components on the same object: egg click
 * and crash sounds use the first, event sounds use the second, so one kind does not cut off the
 * other. Each play method first checks the sounds setting in EncryptedPlayerPrefs and plays
 * nothing unless it is 1; a missing setting counts as 1. Callers reach it through the static
 * Instance assigned in Awake.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Public so other code can read or write the same preference key; any stored value other than
    /// 1 mutes every clip here.
    /// </summary>
    public static readonly string SOUNDS_TAG = "sounds";

    public AudioClip eggClickNormal;
    public AudioClip eggClickBoost;
    public AudioClip eggCrashPiece;
    public AudioClip eggCrashFinal;
    public AudioClip startBoost;
    public AudioClip showVideoOffer;
    public AudioClip taskComplete;
    public AudioClip gotPrize;

    private AudioSource _eggSource;
    private AudioSource _eventSource;

    private static AudioManager _instance = null;
    public static AudioManager Instance
    {
        get {return _instance;}
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(_instance);
        }else{
            Destroy(this);
        }

        // Needs at least two AudioSource components on this object; index 0 and 1 follow their
        // order on the GameObject.
        AudioSource[] sources = GetComponents<AudioSource>();
        _eggSource = sources[0];
        _eventSource = sources[1];

        _eggSource.loop = false;
        _eventSource.loop = false;

        _eggSource.volume = 1;
        _eventSource.volume = 1;
    }

    void Start () {
        
    }

    public void playClickNormal()
    {
        // The preference is read on every call, so a changed setting applies to the next sound
        // without a restart.
        if (EncryptedPlayerPrefs.GetInt(SOUNDS_TAG, 1) != 1) return;
        _eggSource.PlayOneShot(eggClickNormal);
    }

    public void playClickBoost()
    {
        if (EncryptedPlayerPrefs.GetInt(SOUNDS_TAG, 1) != 1) return;
        _eggSource.PlayOneShot(eggClickBoost);
    }

    public void playCrashPiece()
    {
        if (EncryptedPlayerPrefs.GetInt(SOUNDS_TAG, 1) != 1) return;
        _eggSource.PlayOneShot(eggCrashPiece);
    }

    public void playCrashFinal()
    {
        if (EncryptedPlayerPrefs.GetInt(SOUNDS_TAG, 1) != 1) return;
        _eggSource.PlayOneShot(eggCrashFinal);
    }

    public void playStartBoost()
    {
        if (EncryptedPlayerPrefs.GetInt(SOUNDS_TAG, 1) != 1) return;
        _eventSource.PlayOneShot(startBoost);
    }

    public void playShowVideoOffer()
    {
        if (EncryptedPlayerPrefs.GetInt(SOUNDS_TAG, 1) != 1) return;
        _eventSource.PlayOneShot(showVideoOffer);
    }

    public void playTaskComplete()
    {
        if (EncryptedPlayerPrefs.GetInt(SOUNDS_TAG, 1) != 1) return;
        _eventSource.PlayOneShot(taskComplete);
    }

    public void playGotPrize()
    {
        if (EncryptedPlayerPrefs.GetInt(SOUNDS_TAG, 1) != 1) return;
        _eventSource.PlayOneShot(gotPrize);
    }
}
