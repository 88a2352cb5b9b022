/*
 * Scrolls the credits object upward forever, starting after tiempoEsperaAlFinal seconds. It jumps
 * back to y = -5 whenever it passes y = 3000.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class creditos : MonoBehaviour
{
    public float velocidadDesplazamiento = 200f;
    public float tiempoEsperaAlFinal = 2f;

        void Start()
        {
            StartCoroutine(DesplazarCreditos());
        }

        IEnumerator DesplazarCreditos()
        {
            yield return new WaitForSeconds(tiempoEsperaAlFinal);

            while (true)
            {
                // Translate defaults to local space; at 200 units per second and 50 fps this moves
                // 4 units a frame.
                transform.Translate(Vector3.up * velocidadDesplazamiento * Time.deltaTime);

                if (transform.position.y > 3000f) 
                {
                    transform.position = new Vector3(transform.position.x, -5f, transform.position.z); 
                }

                yield return null;
            }
        }
}
