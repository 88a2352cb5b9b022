/*
 * Eases the camera toward jugador's position plus offset. Each frame closes suavidad times
 * deltaTime of the gap, about 10% at 5 and 50 fps.
 */
using UnityEngine;

public class camera : MonoBehaviour
{

    public Transform jugador;
    public float suavidad = 5.0f;
    public Vector3 offset = new Vector3(0f, 2f, -5f);

    void Update()
    {
        if (jugador != null)
        {
            Vector3 posicionObjetivo = jugador.position + offset;
            transform.position = Vector3.Lerp(transform.position, posicionObjetivo, suavidad * Time.deltaTime);
        }
    }
}
