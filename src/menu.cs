/*
 * Main-menu button handlers: one loads the scene named "SampleScene", the other quits the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void Iniciar()
    {
        SceneManager.LoadScene("SampleScene");
    }

    public void SalirDelJuego()
    {
        Debug.Log("Se ha salido del juego");
        Application.Quit();
    }
}
