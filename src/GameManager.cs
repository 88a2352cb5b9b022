/*
 * Runs the level HUD and menus. Each frame it copies CambioColor.People into noPersonas and writes
 * it and numNivel to the two text fields, and it opens the pause menu on Escape. Once the
 * contadorDePersonajes door reports open, E moves on to scene "1" and F to the credits scene. The
 * public void methods are entry points for UI buttons, and the two fade coroutines drive the alpha
 * of the pantallaNegra overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public int noPersonas;
    public TextMeshProUGUI texto;
    public TextMeshProUGUI nivel;
    public int numNivel = 1;
    public float fadeInTime = 1f;
    public float fadeOutTime = 1f;
    public float waitTime = 1f;
    public GameObject PausaMenu;
    public GameObject Options;
    public bool onPause = false;
    public Image pantallaNegra;
    public contadorDePersonajes puerta;

    void Start()
    {
        // The overlay starts fully transparent and keeps its RGB.
        Color currentColor = pantallaNegra.color;
        currentColor.a = 0f; 
        pantallaNegra.color = currentColor;
    }

    // Update is called once per frame
    void Update()
    {
        // People is static, so this picks up changes made by any CambioColor or conduccion
        // instance.
        noPersonas = CambioColor.People;
        ActualizarContadorNivel();
        ActualizarTextoContador();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // A timeScale of 0 freezes deltaTime-based movement and WaitForSeconds. Continuar and
            // Reiniciar set it back to 1.
            Time.timeScale = 0;
            PausaMenu.SetActive(true);
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            Debug.Log("he pulsado la E");
            if (puerta.puertaAbierta == true)
            {
                // While the door is closed, pressing E or F does nothing beyond the log line.
                puerta.nivelNum++;
                StartCoroutine(FadeInRoutine());
                SceneManager.LoadScene("1");
            }
        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            Debug.Log("he pulsado la F");
            if (puerta.puertaAbierta == true)
            {
                puerta.nivelNum++;
                StartCoroutine(FadeInRoutine());
                SceneManager.LoadScene("créditos");

            }
        }
    }

        /// <summary>
        /// Raises the overlay alpha linearly from 0 toward 1 over fadeInTime seconds, one step per
        /// frame, then waits waitTime more. For example, fadeInTime 1 and timer 0.25 give alpha
        /// 0.25. It relies on deltaTime and WaitForSeconds, so it stalls while timeScale is 0.
        /// </summary>
        public IEnumerator FadeInRoutine()
        {
            float timer = 0f;

            while (timer < fadeInTime)
            {
                float alpha = Mathf.Lerp(0f, 1f, timer / fadeInTime);
                SetAlpha(alpha);

                timer += Time.deltaTime;
                yield return null;
            }

            yield return new WaitForSeconds(waitTime);
        }

        /// <summary>
        /// Mirrors the fade-in: it waits waitTime first, then lowers alpha from 1 toward 0 over
        /// fadeOutTime.
        /// </summary>
        public IEnumerator FadeOutRoutine()
        {
            float timer = 0f;

            yield return new WaitForSeconds(waitTime);

            timer = 0f;

            while (timer < fadeOutTime)
            {
                float alpha = Mathf.Lerp(1f, 0f, timer / fadeOutTime);
                SetAlpha(alpha);

                timer += Time.deltaTime;
                yield return null;
            }
        }

        /// <summary>
        /// Color is a struct, so the modified copy must be assigned back for the new alpha to take
        /// effect.
        /// </summary>
        void SetAlpha(float alpha)
        {
            Color currentColor = pantallaNegra.color;
            currentColor.a = alpha;
            pantallaNegra.color = currentColor;
        }

    public void ActualizarTextoContador()
    {
        texto.text = noPersonas.ToString() ?? "";
    }

    public void ActualizarContadorNivel()
    {
        nivel.text = "Lv:" + numNivel.ToString();
    }

    public void Pausa()
    {
        Time.timeScale = 0;
        PausaMenu.SetActive(true);
    }

    public void Continuar()
    {
        Time.timeScale = 1;
        PausaMenu.SetActive(false);
    }

    public void Reiniciar()
    {
        // Reloads the current scene by build index, with time running again. The static People
        // value survives the reload.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void SalirDelJuego()
    {
        Debug.Log("Se ha salido del juego");
        Application.Quit();
    }

    /// <summary>
    /// Swaps the pause panel for the options panel and leaves timeScale as it was.
    /// </summary>
    public void Opciones()
    {
        Options.SetActive(true);
        PausaMenu.SetActive(false);
    }
}
