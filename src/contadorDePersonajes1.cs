/*
 * Counts Player- and zombie-tagged colliders inside its trigger against a goal of 25. Reaching it
 * deactivates camion and sets camionAporreado. The label is refreshed on each entry and exit and
 * again every frame.
 */
using TMPro;
using UnityEngine;

public class contadorDePersonajes1 : MonoBehaviour
{
    public int cantidadDePersonajes = 0;
    public int nivelNum = 0;
    public TextMeshPro textoContador;
    public GameObject camion;
    public bool camionAporreado = false;

    void Start()
    {
        camion.SetActive(true);
    }

    void Update()
    {
        ActualizarTextoContador();
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("zombie"))
        {
            // The entry is counted first, so camion goes away when the count reaches 25. Nothing
            // here reactivates it.
            cantidadDePersonajes++;
            if (cantidadDePersonajes >= 25)
            {
                camion.SetActive(false);
                camionAporreado = true;
            }
            ActualizarTextoContador();
        }

    }

    public void OnTriggerExit(Collider other)
    {

        if (other.CompareTag("Player") || other.CompareTag("zombie"))
        {
            // Leaving lowers the count but does not reactivate camion, so camionAporreado stays
            // true after the count drops below 25.
            cantidadDePersonajes--;
            ActualizarTextoContador();
        }
    }

    private void ActualizarTextoContador()
    {
        textoContador.text = cantidadDePersonajes.ToString() + "/25";
    }
}
