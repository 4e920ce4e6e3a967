/*
 * Keeps one persistent audio player, reached through Instance, that plays one-shot effects from
 * sounds and swaps music from musics.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManager instance = null;
    public AudioClip[] sounds;
    public AudioClip[] musics;

    public static SoundManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        // A second copy, such as one in a reloaded scene, destroys itself so the first stays the
        // Instance.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }

    public void PlayWaveSound()
    {
        // The integer Range excludes 2, so only the first two clips are picked.
        int num = Random.Range(0, 2);
        Debug.Log("sound " + num);
        GetComponent<AudioSource>().PlayOneShot(sounds[num],0.3f);
    }

    public void PlaySound(int number)
    {
        GetComponent<AudioSource>().PlayOneShot(sounds[number],0.5f);
    }

    public void ChangeMusic(int number)
    {
        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().clip = musics[number];
        GetComponent<AudioSource>().Play();
    }
}
