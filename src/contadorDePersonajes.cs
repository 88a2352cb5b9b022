/*
 * Counts Player- and zombie-tagged colliders inside its trigger and shows the count out of 10. At
 * 10 it hides the door object, shows the message and sets puertaAbierta, which GameManager checks
 * before the E and F scene changes; GameManager also raises nivelNum.
 */
using TMPro;
using UnityEngine;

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
        // The label is also rewritten every frame, so changes to cantidadDePersonajes made from
        // outside still show up.
        ActualizarTextoContador();
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("zombie"))
        {
            // The entry is counted first, so the door opens when the count reaches 10. Nothing here
            // closes the door again.
            cantidadDePersonajes++;
            if (cantidadDePersonajes >= 10)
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
            cantidadDePersonajes--;
            ActualizarTextoContador();
        }
    }

    private void ActualizarTextoContador()
    {
        textoContador.text = cantidadDePersonajes.ToString() + "/10";
    }
}
