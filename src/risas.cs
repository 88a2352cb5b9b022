using UnityEngine;

public class risas : MonoBehaviour
{
    public AudioClip[] zombieAudioClips;
    public AudioClip backgroundAudioClip;
    private AudioSource backgroundAudioSource;
    public float volumenInicialFondo = 0.1f;
    public float volumenInicialZombies = 0.5f;
    public float valorAumentoVolumen = 0.05f;

    void Start()
    {
        // Requires an AudioSource on the same object.
        backgroundAudioSource = GetComponent<AudioSource>();
        backgroundAudioSource.volume = volumenInicialFondo; // Establecer el volumen inicial de la música de fondo
        backgroundAudioSource.clip = backgroundAudioClip;
        backgroundAudioSource.loop = true;
        backgroundAudioSource.Play(); // Comienza a reproducir la música de fondo

        ConfigureZombieAudioVolume(); // Configurar el volumen inicial de los efectos de sonido de los zombies
    }

    void Update()
    {
        // Volume rises by valorAumentoVolumen per second, and AudioSource caps it at 1. From 0.1
        // at 0.05 per second, it reaches 1 after 18 s.
        backgroundAudioSource.volume += valorAumentoVolumen * Time.deltaTime;

        // Scans all zombie-tagged objects every frame, so followers created later also get audio.
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("zombie");

        foreach (GameObject zombie in zombies)
        {
            AudioSource zombieAudioSource = zombie.GetComponent<AudioSource>();

            if (zombieAudioSource == null)
            {
                // A newly added source gets the initial volume only at the moment it is created.
                zombieAudioSource = zombie.AddComponent<AudioSource>();
                zombieAudioSource.volume = volumenInicialZombies; // Establecer el volumen inicial de los efectos de sonido de los zombies
            }

            // A new random clip is chosen each time the previous one ends.
            if (!zombieAudioSource.isPlaying)
            {
                zombieAudioSource.clip = zombieAudioClips[Random.Range(0, zombieAudioClips.Length)];
                zombieAudioSource.Play();
            }
        }
    }

    /// <summary>
    /// Only adjusts sources that already exist at Start.
    /// </summary>
    void ConfigureZombieAudioVolume()
    {
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("zombie");

        foreach (GameObject zombie in zombies)
        {
            AudioSource zombieAudioSource = zombie.GetComponent<AudioSource>();
            if (zombieAudioSource != null)
            {
                zombieAudioSource.volume = volumenInicialZombies; // Establecer el volumen inicial de los efectos de sonido de los zombies
            }
        }
    }
}
