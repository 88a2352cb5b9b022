/*
 * Holds the ordered waypoint list that huida follows.
 */
using UnityEngine;

public class rutas : MonoBehaviour
{
    public Transform[] waypoints; 

    void Start()
    {

    }

    void Update()
    {

}
}
