/*
 * Plays one-shot sound effects through a single AudioSource added in Awake. Whether sound is on is
 * kept in the PlayerPrefs key Sound (1 on, 0 off, on by default). The instance getter finds an
 * existing SoundManager or creates one, then keeps its object across scene loads.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public bool isOn = true;
    AudioSource source;

    static SoundManager _instance;
    public static SoundManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SoundManager>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("SoundManager");
                    _instance = go.AddComponent<SoundManager>();
                }
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    void Awake()
    {
        source = gameObject.AddComponent<AudioSource>();
        isOn = PlayerPrefs.GetInt("Sound", 1) == 1;
    }

    public void Playable(bool state)
    {
        isOn = state;
        PlayerPrefs.SetInt("Sound", state ? 1 : 0);
    }

    public void PlayFx(string name, float volume = 1f)
    {
        if (isOn)
        {
            // The clip is loaded from Resources under Sounds/ by name on every play.
            source.PlayOneShot(Resources.Load<AudioClip>("Sounds/" + name), volume);
        }
    }
}
