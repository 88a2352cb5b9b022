// The start: it plays the engine's part. It builds the scenes of the build in code from the scripts of src/
// (art and sound are blank placeholders), runs the frame loop of the engine's stand-in and takes the
// player's keys from standard input, a line at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Ejemplo
{
    static void Main()
    {
        // Registers the four scenes in build order and builds index 0, the menu, at once. A scene
        // loaded by name is found by these strings, and one loaded by index by its place here, so
        // "SampleScene" is level 1 and "1" is level 2.
        Motor.Iniciar(("menu", Menu), ("SampleScene", () => Nivel(1)), ("1", () => Nivel(2)), ("créditos", Creditos));
        Console.WriteLine("Palabras: w a s d (mantener), esc e f (pulsar), un número de fotogramas, ver, o un botón (Iniciar, Pausa, Continuar, Reiniciar, Opciones, SalirDelJuego).");
        string linea;
        // The loop ends when standard input closes or when a frame has called Application.Quit,
        // which sets Motor.salir.
        while (!Motor.salir && (linea = Console.ReadLine()) != null)
        {
            int fotogramas = 1;
            bool ver = false;
            // Words are read left to right: a number sets how many frames this line runs (the last
            // number wins), "ver" asks for the object list, a short word naming a key presses or
            // holds it, and any other word is taken as a button name; for example "w d 30" holds W
            // and D for 30 frames.
            foreach (string palabra in linea.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                // Numbers are caught first, since Enum.TryParse would also accept a numeric string
                // as a KeyCode. Key names ignore case and "esc" maps to Escape. Escape, E and F
                // act for one frame only, because Motor.Fotograma clears Input.pulsadas after each
                // frame; the other keys stay held.
                if (int.TryParse(palabra, out int numero)) fotogramas = numero;
                else if (palabra == "ver") ver = true;
                else if (palabra.Length <= 3 && Enum.TryParse(palabra == "esc" ? "Escape" : palabra, true, out KeyCode tecla))
                    (tecla is KeyCode.Escape or KeyCode.E or KeyCode.F ? Input.pulsadas : Input.mantenidas).Add(tecla);
                else Boton(palabra);
            }
            // Each frame advances 1/60 s; a frame that quits stops the rest.
            for (int i = 0; i < fotogramas && !Motor.salir; i++) Motor.Fotograma(1f / 60f);
            // Held keys are released after the line, so the next line starts with none held.
            Input.mantenidas.Clear();
            if (ver) Ver();
            Estado();
        }
    }

    /// <summary>Calls the public method of that name with no parameters, as a button's onClick would.</summary>
    static void Boton(string nombre)
    {
        // Only public, parameterless instance methods declared on the script's own class count, so
        // inherited MonoBehaviour methods such as Invoke are never matched.
        const BindingFlags publico = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        // The first active object, in creation order, whose script has such a method wins; later
        // objects with the same method are not called.
        MonoBehaviour conducta = Activos().SelectMany(o => o.GetComponents<MonoBehaviour>())
            .FirstOrDefault(b => b.GetType().GetMethod(nombre, publico, Type.EmptyTypes) != null);
        if (conducta == null) Console.WriteLine($"Ningún botón hace «{nombre}».");
        else conducta.GetType().GetMethod(nombre, publico, Type.EmptyTypes).Invoke(conducta, null);
    }

    /// <summary>
    /// ToList takes a snapshot, so callers iterate a fixed list even if scripts add or remove
    /// objects meanwhile.
    /// </summary>
    static IEnumerable<GameObject> Activos() => Motor.objetos.Where(o => o.activeSelf).ToList();

    static void Ver()
    {
        foreach (GameObject o in Activos())
        {
            TMP_Text texto = o.GetComponent<TMP_Text>();
            AudioSource audio = o.GetComponent<AudioSource>();
            // isPlaying is false without a clip, so audio.clip.name is reached only when a clip is
            // set.
            Console.WriteLine($"  {o.name} {o.transform.position}" + (texto != null ? $" «{texto.text}»" : "")
                + (audio != null && audio.isPlaying ? $" suena {audio.clip.name} a {audio.volume:F2}" : ""));
        }
    }

    static void Estado()
    {
        var textos = Activos().Select(o => o.GetComponent<TMP_Text>()).Where(t => t != null).Select(t => $"{t.gameObject.name}: {t.text}");
        // Gives the first active object tagged Player, or null where there is none, as in the menu
        // and credits scenes.
        GameObject jugador = GameObject.FindGameObjectWithTag("Player");
        // Time.time is game time, so t stands still while a pause holds timeScale at 0; the zombie
        // count covers only active objects with that tag.
        Console.WriteLine($"[{SceneManager.GetActiveScene().name}] t={Time.time:F2} s, timeScale {Time.timeScale} | {string.Join(" | ", textos)}"
            + (jugador != null ? $" | jugador {jugador.transform.position}" : "") + $" | zombies: {GameObject.FindGameObjectsWithTag("zombie").Length}");
    }

    static void Menu()
    {
        var objeto = new GameObject("Menu");
        objeto.AddComponent<menu>();
        objeto.AddComponent<musica>().clipDeAudio = Clip("MusicaMenu", 90f);
    }

    static void Creditos()
    {
        Texto<TextMeshProUGUI>("Creditos", "Créditos").gameObject.AddComponent<creditos>();
    }

    /// <summary>Levels 1 and 2: the street runs along +z from the player to the gates.</summary>
    static void Nivel(int numero)
    {
        // The player starts at the origin, tagged Player so that searches by tag find it;
        // duracionEstado 1 is the length its Animator reports for the current state.
        GameObject jugador = Objeto("Jugador", 0f, 0f, "Player");
        jugador.AddComponent<movement>();
        jugador.AddComponent<Animator>().duracionEstado = 1f;
        jugador.AddComponent<SphereCollider>();
        // The camera starts 5 units behind the player on z.
        Objeto("Camara", 0f, -5f).AddComponent<camera>().jugador = jugador.transform;

        // The first gate's trigger, radius 3, sits at z 20; its counter text, the gate object it
        // hides and its message are wired next.
        var puerta = Zona<contadorDePersonajes>("Puerta10", 0f, 20f);
        puerta.textoContador = Texto<TextMeshPro>("Contador10", "");
        puerta.puerta = Objeto("Puerta", 0f, 23f);
        puerta.mensaje = Texto<TextMeshPro>("Mensaje", "Puerta abierta: E, nivel 2; F, créditos").gameObject;

        var gestor = Objeto("GameManager", 0f, 0f).AddComponent<GameManager>();
        gestor.texto = Texto<TextMeshProUGUI>("Personas", "");
        gestor.nivel = Texto<TextMeshProUGUI>("Nivel", "");
        gestor.numNivel = numero;
        gestor.PausaMenu = Panel("MenuPausa", "Continuar, Reiniciar, Opciones, SalirDelJuego");
        gestor.Options = Panel("Opciones", "Opciones");
        gestor.pantallaNegra = Objeto("PantallaNegra", 0f, 0f).AddComponent<Image>();
        // Alpha 1: the black screen starts fully opaque.
        gestor.pantallaNegra.color = new Color(0f, 0f, 0f, 1f);
        gestor.puerta = puerta;

        var overlord = Objeto("Overlord", 0f, 0f).AddComponent<Overlord>();
        overlord.numNivel = numero;
        overlord.texto = Texto<TextMeshProUGUI>("OverlordPersonas", "");
        overlord.nivel = Texto<TextMeshProUGUI>("OverlordNivel", "");

        // Five bystanders on the street, each with two hidden followers to pick from.
        for (int i = 0; i < 5; i++)
        {
            // Bystanders stand at z 3, 5, 7, 9 and 11, with their followers at x 2 and -2 on the
            // same line.
            GameObject transeunte = Objeto("Transeunte" + i, 0f, 3f + 2f * i);
            transeunte.AddComponent<SphereCollider>();
            var seguidores = new List<GameObject> { Seguidor("Seguidor" + i + "a", 2f, 3f + 2f * i), Seguidor("Seguidor" + i + "b", -2f, 3f + 2f * i) };
            // Followers start inactive, so they are neither updated nor found by tag until shown.
            seguidores.ForEach(s => s.SetActive(false));
            transeunte.AddComponent<CambioColor>().nuevoPersonaje = seguidores;
        }

        // The fleeing character and its detection zone share the point (3, 7); its route runs to
        // (8, 7), then (8, 14), then (4, 14).
        var huidizo = Objeto("Huidizo", 3f, 7f).AddComponent<huida>();
        huidizo.deteccion = Zona<deteccionPerseguir>("ZonaHuidizo", 3f, 7f);
        huidizo.rutaHuida = Objeto("RutaHuida", 0f, 0f).AddComponent<rutas>();
        huidizo.rutaHuida.waypoints = new[] { Objeto("Huida0", 8f, 7f).transform, Objeto("Huida1", 8f, 14f).transform, Objeto("Huida2", 4f, 14f).transform };

        var spawner = Objeto("Spawner", 0f, 0f).AddComponent<spawnInfinite>();
        GameObject prefab = Seguidor("Zombie", 0f, 0f);
        // Out of the scene, the template is neither updated nor counted as a zombie; only copies
        // made by Instantiate enter the scene.
        Motor.FueraDeEscena(prefab);
        spawner.prefabsToSpawn = new[] { prefab };
        // Copies appear at x -3 or 3 on z 0.
        spawner.spawnLocations = new[] { Objeto("Aparicion0", -3f, 0f).transform, Objeto("Aparicion1", 3f, 0f).transform };

        // The vehicle crosses the street at z 14, back and forth.
        var coche = Zona<conduccion>("Coche", -8f, 14f, 1f);
        // Turns x -8, -3, 3 and 8 into points Destino0 to Destino3 along z 14, in that order.
        coche.puntosDeDestino = new[] { -8f, -3f, 3f, 8f }.Select((x, i) => Objeto("Destino" + i, x, 14f).transform).ToArray();
        coche.spawnManager = spawner;

        GameObject risa = Objeto("Risas", 0f, 0f);
        risa.AddComponent<AudioSource>();
        var risasZombies = risa.AddComponent<risas>();
        // The background is a 60-second clip; the laughs last 2 and 3 seconds.
        risasZombies.backgroundAudioClip = Clip("Fondo", 60f);
        risasZombies.zombieAudioClips = new[] { Clip("Risa1", 2f), Clip("Risa2", 3f) };

        // Only level 2 adds the truck trigger at z 30 and the third gate at z 40.
        if (numero == 2)
        {
            var camion = Zona<contadorDePersonajes1>("Puerta25", 0f, 30f);
            camion.textoContador = Texto<TextMeshPro>("Contador25", "");
            camion.camion = Objeto("Camion", 0f, 33f);
            var puerta40 = Zona<contadorDePersonajes2>("Puerta40", 0f, 40f);
            puerta40.textoContador = Texto<TextMeshPro>("Contador40", "");
            puerta40.puerta = Objeto("Puerta", 0f, 43f);
            puerta40.mensaje = Texto<TextMeshPro>("Mensaje40", "Puerta abierta").gameObject;
        }
    }

    static GameObject Objeto(string nombre, float x, float z, string tag = "Untagged")
    {
        // Every object lies on y 0.
        var objeto = new GameObject(nombre) { tag = tag };
        objeto.transform.position = new Vector3(x, 0f, z);
        return objeto;
    }

    /// <summary>A trigger sphere with the given script.</summary>
    static T Zona<T>(string nombre, float x, float z, float radio = 3f) where T : MonoBehaviour, new()
    {
        GameObject zona = Objeto(nombre, x, z);
        // Two spheres overlap when their centres are closer than the sum of their radii, so the
        // default 3 gives a wide zone.
        zona.AddComponent<SphereCollider>().radius = radio;
        return zona.AddComponent<T>();
    }

    static T Texto<T>(string nombre, string texto) where T : TMP_Text, new()
    {
        var componente = Objeto(nombre, 0f, 0f).AddComponent<T>();
        componente.text = texto;
        return componente;
    }

    static GameObject Panel(string nombre, string texto)
    {
        GameObject panel = Texto<TextMeshProUGUI>(nombre, texto).gameObject;
        // Hidden until a script shows it.
        panel.SetActive(false);
        return panel;
    }

    static GameObject Seguidor(string nombre, float x, float z)
    {
        // Tagged zombie, so Estado's count and searches by that tag include it while active.
        GameObject seguidor = Objeto(nombre, x, z, "zombie");
        seguidor.AddComponent<SeguirObjeto>();
        seguidor.AddComponent<Animator>().duracionEstado = 1f;
        seguidor.AddComponent<Rigidbody>();
        seguidor.AddComponent<SphereCollider>();
        return seguidor;
    }

    /// <summary>
    /// The sample count is seconds times 44100 at 44100 Hz, so the stub's length comes back as the
    /// seconds: 90 s gives 3,969,000 samples and a length of 90.
    /// </summary>
    static AudioClip Clip(string nombre, float segundos) => AudioClip.Create(nombre, (int)(segundos * 44100), 1, 44100, false);
}
