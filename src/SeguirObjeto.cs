/*
 * Makes a follower chase the Player-tagged object. Each frame it turns toward the target and, when
 * farther than distanciaSeguimiento, eases toward a point that distance short of it. Animator
 * bools are stepped forward by delayed calls to inicio and g, each made after the length of the
 * current animator state.
 */
using UnityEngine;

public class SeguirObjeto : MonoBehaviour
{
    public Transform P; 
    public float velocidad = 5f; 
    public float distanciaAlJugador; 
    public float distanciaSeguimiento = 1f;
    private bool j = true;
    private Animator animator;
    private Rigidbody rigidbody;
    public void Start()
    {
        animator = GetComponent<Animator>();
        rigidbody = GetComponent<Rigidbody>();
        GameObject pj = GameObject.FindGameObjectWithTag("Player");
        if (pj != null)
        {
            P = pj.transform;
        }
        else
        {
            Debug.LogWarning("No se encontró ningún objeto con el Tag 'Player'.");
        }
    }

    public void Update()


    {
        
    if (P != null)
        {
             if (rigidbody.velocity.magnitude > 0.1f)
            {
                Debug.Log("El objeto se está moviendo");
                animator.SetBool("inicio", true);

                // Invoke finds methods by name, so renaming inicio or g breaks these calls without
                // a compile error. The IsInvoking checks keep at most one pending call per name.
                if (!IsInvoking("inicio"))
                    Invoke("inicio", animator.GetCurrentAnimatorStateInfo(0).length);
            }
            else if (!IsInvoking("g"))
            {
                Invoke("g", animator.GetCurrentAnimatorStateInfo(0).length);
            }
   
            Vector3 direccion = P.position  - transform.position;
            distanciaAlJugador = direccion.magnitude;


            Quaternion rotacionObjetivo = Quaternion.LookRotation(direccion);
            // velocidad scales the Slerp fraction: at 5 and 0.02 s per frame, each frame turns a
            // tenth of the remaining angle.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotacionObjetivo, velocidad * Time.deltaTime);

            if (distanciaAlJugador > distanciaSeguimiento)
            {
                // For example, with the target 5 units away and distanciaSeguimiento 1, the goal
                // lies 4 units ahead. Lerp by deltaTime covers about 2% of that gap per frame at
                // 50 fps.
                Vector3 posicionObjetivo = P.position - (direccion.normalized * distanciaSeguimiento);
                transform.position = Vector3.Lerp(transform.position, posicionObjetivo, Time.deltaTime);
            }
        }
    }


    private void inicio()
    {
        animator.SetBool("inicio", false);
        animator.SetBool("greddy", true);
    }
    private void g()
    {
        animator.SetBool("greddy", false);

        animator.SetBool("final", true);
    }
    private void final()
    {
        animator.SetBool("final", false);
        
    }
}
