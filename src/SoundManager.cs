/*
 * Keeps one background-music player alive across scene loads; later copies destroy themselves.
 * ChangeBGMusic swaps the clip on the first AudioSource.
 */
using UnityEngine;
public class SoundManager : MonoBehaviour
{

    public AudioSource[] Sources;
    public AudioClip[] BGClip;
    public static SoundManager instance;
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (!instance)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        Sources = GetComponents<AudioSource>();
        Sources[0].Play();
    }

    void Update()
    {
    }

    public void ChangeBGMusic(int music, bool loop)
    {
        Sources[0].Stop();
        // music indexes BGClip directly and must be within its length.
        Sources[0].clip = BGClip[music];
        Sources[0].loop = loop;
        Sources[0].Play();
    }

}
