/*
 * Moves the player on the XZ plane from the Vertical and Horizontal axes and turns it toward the
 * input direction. Animator bools inicio, g and final are stepped one after another by named
 * delayed calls. Moving sets inicio, inicio hands over to g, and g, once idle, hands over to
 * final, which then clears itself.
 */
using UnityEngine;

public class movement : MonoBehaviour
{
    public float velocidad = 5f;
    public float velocidadRotacion = 200f; 
    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        float movimientoVertical = Input.GetAxis("Vertical");
        float movimientoHorizontal = Input.GetAxis("Horizontal");
        // Normalizing keeps diagonal input at the same speed as straight input: (1, 0, 1) moves at
        // velocidad, not 1.41 times it.
        Vector3 direccionMovimiento = new Vector3(movimientoHorizontal, 0f, movimientoVertical).normalized;
        Vector3 direccion = new Vector3(movimientoHorizontal, 0f, movimientoVertical);

        if (Mathf.Abs(movimientoHorizontal) > 0.1f || Mathf.Abs(movimientoVertical) > 0.1f)
        {
            animator.SetBool("inicio", true);

            // Invoke runs by method name, one delayed call at a time. The delay is the length of
            // the current state.
            if (!IsInvoking("inicio"))
                Invoke("inicio", animator.GetCurrentAnimatorStateInfo(0).length);
        }
        else if (animator.GetBool("g") && !IsInvoking("g"))
        {
            
            Invoke("g", animator.GetCurrentAnimatorStateInfo(0).length);
        }

        transform.Translate(direccionMovimiento * velocidad * Time.deltaTime, Space.World);

        if (direccion != Vector3.zero)
        {
            Quaternion rotacion = Quaternion.LookRotation(direccion, Vector3.up);
            // RotateTowards turns at most velocidadRotacion degrees per second, so a 180-degree
            // reversal takes 0.9 s at 200.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, rotacion, velocidadRotacion * Time.deltaTime);
        }
    }

    private void inicio()
    {
        animator.SetBool("inicio",false);
        animator.SetBool("g", true);
    }
    private void g()
    {
        animator.SetBool("g", false);
        animator.SetBool("final", true);
        Invoke("final", animator.GetCurrentAnimatorStateInfo(0).length);
    }
    private void final()
    {
        animator.SetBool("final", false);
    }

}
