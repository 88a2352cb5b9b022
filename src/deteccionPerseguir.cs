/*
 * Raises estaSiendoPerseguido while a Player- or zombie-tagged collider is in its trigger. Any
 * such exit clears it, even if another one is still inside. huida reads the flag and resets it.
 */
using UnityEngine;

public class deteccionPerseguir : MonoBehaviour
{

    public bool estaSiendoPerseguido = false;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("zombie")) 
        {
            estaSiendoPerseguido = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("zombie"))
        {
            estaSiendoPerseguido = false;
        }
    }
}
