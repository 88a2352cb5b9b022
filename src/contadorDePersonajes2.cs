/*
 * Door counter with a goal of 40. Tagged colliders entering and leaving the trigger raise and
 * lower the count, and reaching 40 hides puerta, shows mensaje and sets puertaAbierta.
 */
using TMPro;
using UnityEngine;

public class contadorDePersonajes2 : MonoBehaviour
{
    public int cantidadDePersonajes = 0;
    public int nivelNum = 0;
    public TextMeshPro textoContador;
    public GameObject puerta;
    public GameObject mensaje;
    public bool puertaAbierta = false;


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
            // The entry is counted first, so the door opens when the count reaches 40. Nothing here
            // closes the door again.
            cantidadDePersonajes++;
            if (cantidadDePersonajes >= 40)
            {
                puerta.SetActive(false);
                mensaje.SetActive(true);
                puertaAbierta = true;
            }
            ActualizarTextoContador();
        }

    }

    public void OnTriggerExit(Collider other)
    {

        if (other.CompareTag("Player") || other.CompareTag("zombie"))
        {
            // Exits lower the count without closing the door, so puertaAbierta stays true even
            // when fewer than 40 remain inside.
            cantidadDePersonajes--;
            ActualizarTextoContador();
        }
    }

    private void ActualizarTextoContador()
    {
        textoContador.text = cantidadDePersonajes.ToString() + "/40";
    }
}
