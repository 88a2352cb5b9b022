/*
 * Seeds the shared CambioColor.People count from its own noPersonas at start. Each frame it shows
 * its own noPersonas and numNivel, not People, on its two text fields.
 */
using UnityEngine;
using TMPro;

public class Overlord : MonoBehaviour
{
    public int noPersonas;

    public int numNivel;

    public TextMeshProUGUI texto;
    public TextMeshProUGUI nivel;

    public CambioColor color;

    void Start()
    {
        CambioColor.People = noPersonas;
    }

    // Update is called once per frame
    void Update()
    {
        ActualizarContadorNivel();
        ActualizarTextoContador();
    }

    public void ActualizarTextoContador()
    {
        texto.text = noPersonas.ToString() ?? "";
    }

    public void ActualizarContadorNivel()
    {
        nivel.text = "Nº" + numNivel.ToString();
    }
}
