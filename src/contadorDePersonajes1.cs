using TMPro;
using UnityEngine;

/// <summary>
/// A gate counter for 25. It disables camion instead of opening a door.
/// </summary>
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
            // The check runs before the increment, so camion goes away on the 26th entry. Nothing
            // here reactivates it.
            if (cantidadDePersonajes >= 25)
            {
                camion.SetActive(false);
                camionAporreado = true;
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
        textoContador.text = cantidadDePersonajes.ToString() + "/25";
    }
}
