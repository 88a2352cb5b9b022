/*
 * Turns a bystander into a follower once. The first Player-tagged collider to enter its trigger
 * raises the shared static People count, brings a randomly chosen entry of nuevoPersonaje to this
 * spot and hides the bystander. GameManager copies People each frame, and conduccion lowers it.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class CambioColor : MonoBehaviour
{
    private Collider myCollider;
    public List<GameObject> nuevoPersonaje;
    public Transform posicionCiudad;
    public Transform rotacionCiudad;
    public Transform puntoDeInicio;
    public float distanciaEntreInstancias = 5f;

    /// <summary>
    /// Set before CambiarElPersonaje runs, so any later trigger entry is ignored, even one in the
    /// same frame.
    /// </summary>
    public bool personajeCambiado = false;
    public static int People;
    public TextMeshProUGUI text;
    public int num;

    private void Start()
    {
        myCollider = GetComponent<Collider>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !personajeCambiado)
        {
            personajeCambiado = true;
            CambiarElPersonaje();
        }
    }

    private void CambiarElPersonaje()
    {
        if (nuevoPersonaje != null && nuevoPersonaje.Count > 0)
        {

            // Random.Range with int bounds excludes the upper one, so num is always a valid index:
            // with three entries it is 0, 1 or 2.
            num = Random.Range(0, nuevoPersonaje.Count);
            People++;
            myCollider.enabled = false;
            
            // A copy is spawned where the chosen object already stands. The listed object itself
            // is then activated and given this bystander's position and rotation.
            Instantiate(nuevoPersonaje[num], nuevoPersonaje[num].transform.position, Quaternion.identity);
            nuevoPersonaje[num].SetActive(true);
            nuevoPersonaje[num].transform.position = transform.position;
            nuevoPersonaje[num].transform.rotation = transform.rotation;
        }

        // The bystander is hidden on every path, including when the list is null or empty.
        gameObject.SetActive(false);
    }
}
