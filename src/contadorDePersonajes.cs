using TMPro;
using UnityEngine;

/// <summary>
/// A gate counter. It counts Player and zombie colliders inside the trigger and opens the door once
/// enough are in.
/// </summary>
public class contadorDePersonajes : MonoBehaviour
{

    public int cantidadDePersonajes = 0;
    public TextMeshPro textoContador;
    public GameObject puerta;
    public GameObject mensaje;
    public bool puertaAbierta = false;
    public int nivelNum = 1;

    void Start()
    {
        mensaje.SetActive(false);
        puerta.SetActive(true);
    }

    void Update()
    {
        ActualizarTextoContador();
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("zombie"))
        {
            // The check runs before the increment, so the door opens on the entry made while 10
            // are already inside, which is the 11th. Nothing here closes the door again.
            if (cantidadDePersonajes >= 10)
            {
                puerta.SetActive(false);
                mensaje.SetActive(true);
                puertaAbierta = true;
            }
            cantidadDePersonajes++;
            ActualizarTextoContador();
        }

    }

    public void OnTriggerExit(Collider other)
    {

        if (other.CompareTag("Player") || other.CompareTag("zombie"))
        {
            cantidadDePersonajes--;
            ActualizarTextoContador();
        }
    }

    private void ActualizarTextoContador()
    {
        textoContador.text = cantidadDePersonajes.ToString() + "/10";
    }
}
