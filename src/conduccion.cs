/*
 * Drives a vehicle around puntosDeDestino in a loop and punishes the player on contact. Each frame
 * it moves toward the current point at velocidad units per second. On arrival it advances the
 * index with wraparound, first turning 180 degrees if the index is even. Touching a Player-tagged
 * collider takes five from People, calls spawnManager.DecrementCounter and destroys up to five
 * zombie-tagged objects.
 */
using UnityEngine;

public class conduccion : MonoBehaviour
{

    public float velocidad = 5f;
    public Transform[] puntosDeDestino;
    private int indiceDestino = 0;
    public CambioColor cambioColor;
    public spawnInfinite spawnManager;

    void Start()
    {
        // Disabling the component stops Update, which indexes the array without checking its
        // length.
        if (puntosDeDestino.Length == 0)
        {
            Debug.LogError("No se han configurado puntos de destino. Por favor, asigna puntos de destino en el inspector.");
            enabled = false;
        }
    }

    void Update()
    {
        if (Vector3.Distance(transform.position, puntosDeDestino[indiceDestino].position) < 0.2f)
        {
            if (EsPuntoPar(indiceDestino))
            {
                Girar180Grados();
            }

            // With three points the index runs 0, 1, 2, 0, and turns happen on arrival at points 0
            // and 2.
            indiceDestino = (indiceDestino + 1) % puntosDeDestino.Length;
        }

        MoverHaciaDestino();
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            CambioColor.People -= 5;
            spawnManager.DecrementCounter();
            GameObject[] personajes = GameObject.FindGameObjectsWithTag("zombie"); // Find characters with the "zombie" tag

            int destroyed = 0;
            foreach (GameObject personaje in personajes)
            {
                if (destroyed >= 5)
                    break; // Stop if 5 characters have been destroyed

                Destroy(personaje); // Destroy the character GameObject
                destroyed++;
            }
        }
    }
    public void SetSpawnManager(spawnInfinite manager)
        {
            spawnManager = manager;
        }
    void MoverHaciaDestino()
    {
        // Calcula la dirección hacia el destino
        Vector3 movimiento = (puntosDeDestino[indiceDestino].position - transform.position).normalized;

        // Mover al personaje hacia el destino
        transform.Translate(movimiento * velocidad * Time.deltaTime, Space.World);

        // Girar al personaje hacia la dirección de movimiento, manteniéndolo recto hacia arriba
        Quaternion rotacion = Quaternion.LookRotation(movimiento, Vector3.up);
        // Pitch is replaced with -90 degrees, so only yaw and roll come from the look rotation.
        // The Slerp then eases away any instant 180-degree turn over the following frames.
        rotacion.eulerAngles = new Vector3(-90f, rotacion.eulerAngles.y, rotacion.eulerAngles.z);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotacion, 5f * Time.deltaTime);
    }

    void Girar180Grados()
    {
        transform.Rotate(Vector3.up, 180f);
    }

    bool EsPuntoPar(int indice)
    {
        return indice % 2 == 0;
    }

}
