/*
 * Plays clipDeAudio on a loop from the start, adding an AudioSource to this object if it has none.
 */
using UnityEngine;

public class musica : MonoBehaviour
{
    private AudioSource audioSource;
    public AudioClip clipDeAudio;

    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();

        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }

        audioSource.clip = clipDeAudio;

        audioSource.loop = true;

        audioSource.Play();
    }

    void Update()
    {

    }
}
