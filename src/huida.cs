/*
 * While deteccion reports a chase, moves this object through rutaHuida's waypoints in order at
 * velocidad units per second. After the last waypoint it clears the chase flag and returns to the
 * first, so a new chase starts the route from the beginning.
 */
using UnityEngine;


public class huida : MonoBehaviour
{
    public deteccionPerseguir deteccion;
    public rutas rutaHuida;

    public float velocidad = 5f;
    public int indiceWaypointActual = 0;

    void Update()
    {
        if (deteccion.estaSiendoPerseguido == true)
        {
            Huir();
        }
    }

    void Huir()
    {
        if (indiceWaypointActual < rutaHuida.waypoints.Length)
        {
            Vector3 direccion = (rutaHuida.waypoints[indiceWaypointActual].position - transform.position).normalized;
            transform.Translate(direccion * velocidad * Time.deltaTime, Space.World);

            if (Vector3.Distance(transform.position, rutaHuida.waypoints[indiceWaypointActual].position) < 0.1f)
            {
                indiceWaypointActual++;
            }
        }
        else
        {
            deteccion.estaSiendoPerseguido = false;
            indiceWaypointActual = 0;
        }
    }
}
