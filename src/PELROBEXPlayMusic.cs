/*
 * Plays audio clips loaded by name from Resources on this object's AudioSource. playBGMusic sets
 * up looping music at half volume.
 */
using UnityEngine;

public class PELROBEXPlayMusic : MonoBehaviour
{

    public static PELROBEXPlayMusic instance;

    public AudioSource Sound;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
    }

    public void setYinLiang(float newValue)
    {
        Sound = this.gameObject.GetComponent<AudioSource>();
        Sound.volume = newValue;
    }

    public void playBGMusic()
    {

        Sound = this.gameObject.GetComponent<AudioSource>();

        Sound.loop = true;
        Sound.volume = 0.5f;

        Play("music");
    }
    /// <summary>
    /// Relies on Sound already being assigned, which setYinLiang and playBGMusic do by fetching the
    /// AudioSource.
    /// </summary>
    public void Play(string str)

    {

        Sound.clip = (AudioClip)Resources.Load(str, typeof(AudioClip));

        Sound.Play();

    }
}
