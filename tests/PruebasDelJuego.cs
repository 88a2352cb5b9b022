using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's stand-in is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test sets up the scripts as a scene holds them and runs the stand-in's frames of 1/60 s.</summary>
public class PruebasDelJuego
{
    public PruebasDelJuego()
    {
        // A null builder leaves the scene empty; Iniciar also resets timeScale, game time and any
        // keys left by an earlier test.
        Motor.Iniciar(("prueba", null));
        // People is static and survives scene loads, so it is reset here by hand.
        CambioColor.People = 0;
    }

    static void Fotogramas(int cuantos = 1)
    {
        for (int i = 0; i < cuantos; i++) Motor.Fotograma(1f / 60f);
    }

    static GameObject Objeto(float x, float z, string tag = "Untagged")
    {
        var objeto = new GameObject("objeto") { tag = tag };
        objeto.transform.position = new Vector3(x, 0f, z);
        return objeto;
    }

    static GameObject ConCollider(float x, float z, string tag, float radio = 0.5f)
    {
        GameObject objeto = Objeto(x, z, tag);
        objeto.AddComponent<SphereCollider>().radius = radio;
        return objeto;
    }

    static T Zona<T>() where T : MonoBehaviour, new() => ConCollider(0f, 0f, "Untagged", 1f).AddComponent<T>();
    static T Texto<T>() where T : TMP_Text, new() => Objeto(0f, 0f).AddComponent<T>();
    /// <summary>
    /// 100 samples a second at 100 Hz, so a clip's length equals the seconds given.
    /// </summary>
    static AudioClip Clip(float segundos) => AudioClip.Create("clip", (int)(segundos * 100), 1, 100, false);

    [Fact]
    public void MenuIniciaLaPrimeraEscenaYSale()
    {
        menu principal = null;
        // The builder runs inside Iniciar, so principal is already set on the next line.
        Motor.Iniciar(("menu", () => principal = Objeto(0f, 0f).AddComponent<menu>()), ("SampleScene", null));
        principal.Iniciar();
        // A scene load takes effect at the end of a frame, so one frame is needed before the
        // check.
        Fotogramas();
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
        principal.SalirDelJuego();
        Assert.True(Motor.salir);
    }

    [Fact]
    public void MovementAvanzaAVelocidadSinGanarEnDiagonalYGiraHaciaSuRumbo()
    {
        GameObject jugador = Objeto(0f, 0f, "Player");
        Animator animator = jugador.AddComponent<Animator>();
        animator.duracionEstado = 0.5f;
        jugador.AddComponent<movement>();
        // W and D held together give both axes 1, a diagonal move.
        Input.mantenidas.UnionWith(new[] { KeyCode.W, KeyCode.D });
        Fotogramas(60);
        Vector3 posicion = jugador.transform.position;
        Assert.Equal(posicion.x, posicion.z, 0.001f);
        // After 60 frames, one second, the player is 5 units from the origin at about (3.54, 0,
        // 3.54): a diagonal covers 5 units a second, not 5√2, and the player faces 45 degrees.
        Assert.Equal(5f, posicion.magnitude, 0.01f);
        Assert.Equal(45f, jugador.transform.rotation.eulerAngles.y, 0.1f);
        // One delayed call at a time, and the flags settle once the player stands still.
        Assert.Single(Motor.invocaciones);
        Assert.True(animator.GetBool("g"));
        Input.mantenidas.Clear();
        // Two seconds standing still, longer than the 0.5 s state length, let every pending call
        // run.
        Fotogramas(120);
        Assert.Empty(Motor.invocaciones);
        Assert.False(animator.GetBool("g") || animator.GetBool("final"));
    }

    [Fact]
    public void CameraSeAcercaAlJugadorMasElOffset()
    {
        var camara = Objeto(0f, 0f).AddComponent<camera>();
        camara.jugador = Objeto(10f, 0f).transform;
        Fotogramas();
        // After one frame the camera has covered 5 × 1/60 of the gap to its target: 10 × 5/60 ≈
        // 0.833 on x.
        Assert.Equal(10f * 5f / 60f, camara.transform.position.x, 0.001f);
        Fotogramas(300);
        // Five seconds later it sits within 0.01 of the player's position plus the offset (0, 2,
        // -5).
        Assert.True(Vector3.Distance(new Vector3(10f, 2f, -5f), camara.transform.position) < 0.01f);
    }

    [Fact]
    public void CambioColorCuentaUnaVezYDejaUnSeguidorEnSuLugar()
    {
        // Player (radius 0.5, z 2.5) and bystander (radius 0.5, z 3) are 0.5 apart, less than 1,
        // so they overlap in the first frame.
        GameObject jugador = ConCollider(0f, 2.5f, "Player");
        GameObject transeunte = ConCollider(0f, 3f, "Untagged");
        GameObject seguidor = Objeto(5f, 5f, "zombie");
        seguidor.SetActive(false);
        transeunte.AddComponent<CambioColor>().nuevoPersonaje = new List<GameObject> { seguidor };
        Fotogramas();
        Assert.Equal(1, CambioColor.People);
        Assert.False(transeunte.activeSelf);
        Assert.True(seguidor.activeSelf);
        // The follower takes the bystander's place, (0, 0, 3), and becomes the only active zombie.
        Assert.Equal(new Vector3(0f, 0f, 3f), seguidor.transform.position);
        Assert.Same(seguidor, Assert.Single(GameObject.FindGameObjectsWithTag("zombie")));

        // Leaving and coming back does not count again: the bystander is inactive, so its collider
        // no longer takes part in triggers.
        jugador.transform.position = new Vector3(0f, 0f, -5f);
        Fotogramas();
        jugador.transform.position = new Vector3(0f, 0f, 3f);
        Fotogramas();
        Assert.Equal(1, CambioColor.People);
    }

    [Fact]
    public void SeguirObjetoSeAcercaHastaSuDistanciaSinErroresDeAnimacion()
    {
        TextWriter consola = System.Console.Out;
        var salida = new StringWriter();
        // Debug.LogError writes to the console, so capturing it shows whether any script error was
        // logged during the run.
        System.Console.SetOut(salida);
        GameObject jugador = Objeto(0f, 5f, "Player");
        GameObject seguidor = Objeto(0f, 0f, "zombie");
        seguidor.AddComponent<Animator>().duracionEstado = 0.5f;
        seguidor.AddComponent<Rigidbody>();
        seguidor.AddComponent<SeguirObjeto>();
        // Ten seconds, long enough for the follower to cover the 5 units to the player.
        Fotogramas(600);
        System.Console.SetOut(consola);
        Assert.Single(Motor.invocaciones);
        // It stops 1 unit from the player, with one delayed call pending.
        Assert.Equal(1f, Vector3.Distance(seguidor.transform.position, jugador.transform.position), 0.01f);
        Assert.DoesNotContain("Error", salida.ToString());
    }

    [Fact]
    public void HuidaRecorreLaRutaEnOrdenCuandoLaPersiguenYLuegoVuelveAEmpezar()
    {
        var deteccion = Zona<deteccionPerseguir>();
        var ruta = Objeto(0f, 0f).AddComponent<rutas>();
        ruta.waypoints = new[] { Objeto(2f, 0f).transform, Objeto(2f, 2f).transform, Objeto(0f, 2f).transform };
        var huidizo = Objeto(0f, 0f).AddComponent<huida>();
        // Facing +x, toward the first waypoint.
        huidizo.transform.rotation = Quaternion.LookRotation(new Vector3(1f, 0f, 0f));
        huidizo.deteccion = deteccion;
        huidizo.rutaHuida = ruta;
        // The chaser (radius 0.5, z 5) and the zone (radius 1, origin) are 5 apart, more than 1.5,
        // so there is no chase and the fleeing object stays put.
        GameObject perseguidor = ConCollider(0f, 5f, "zombie");
        Fotogramas();
        Assert.Equal(Vector3.zero, huidizo.transform.position);

        // At z 1 the chaser is inside the 1.5 sum, so the chase starts.
        perseguidor.transform.position = new Vector3(0f, 0f, 1f);
        for (int i = 0; i < 3; i++)
        {
            // Waits up to 300 frames, five seconds, for the index to move past waypoint i, then
            // checks that the object stopped within 0.1 of it.
            for (int n = 0; n < 300 && huidizo.indiceWaypointActual == i; n++) Fotogramas();
            Assert.True(Vector3.Distance(huidizo.transform.position, ruta.waypoints[i].position) < 0.1f);
        }
        // One frame after the last waypoint the chase is over and the route starts again from
        // index 0.
        Fotogramas();
        Assert.False(deteccion.estaSiendoPerseguido);
        Assert.Equal(0, huidizo.indiceWaypointActual);
    }

    [Fact]
    public void ConduccionPatrullaEnBucleYSuGolpeQuitaPersonasYSeguidores()
    {
        var spawner = Objeto(0f, 0f).AddComponent<spawnInfinite>();
        // Inactive, so the spawner creates nothing; only its counter takes part.
        spawner.gameObject.SetActive(false);
        spawner.contador = 5;
        // Six zombies far away at (50, 50), out of the car's reach.
        for (int i = 0; i < 6; i++) Objeto(50f, 50f, "zombie");
        CambioColor.People = 7;
        // The player at (3, 1.5) lies on the car's leg from (3, 0) to (3, 3), where the two 0.5
        // spheres meet.
        ConCollider(3f, 1.5f, "Player");
        var coche = ConCollider(0f, 0f, "Untagged").AddComponent<conduccion>();
        Transform[] puntos = { Objeto(0f, 0f).transform, Objeto(3f, 0f).transform, Objeto(3f, 3f).transform, Objeto(0f, 3f).transform };
        coche.puntosDeDestino = puntos;
        coche.spawnManager = spawner;
        // With an empty route, this car ends up disabled.
        var sinRuta = Objeto(0f, 0f).AddComponent<conduccion>();
        sinRuta.puntosDeDestino = new Transform[0];

        // Visiting points 1, 2, 3 and then 0 again shows the route loops; each leg must be reached
        // within 300 frames.
        foreach (int i in new[] { 1, 2, 3, 0 })
        {
            int n = 0;
            while (n++ < 300 && Vector3.Distance(coche.transform.position, puntos[i].position) >= 0.2f) Fotogramas();
            Assert.True(n < 300, "no llega al punto " + i);
        }
        // From 7 people, counter 5 and six zombies, the run ends with 2, 0 and 1: five of each are
        // taken away.
        Assert.Equal(2, CambioColor.People);
        Assert.Equal(0, spawner.contador);
        Assert.Single(GameObject.FindGameObjectsWithTag("zombie"));
        Assert.False(sinRuta.enabled);
    }

    [Fact]
    public void SpawnInfiniteCreaUnaCopiaCadaIntervaloYDecrementCounterQuitaLoQueQueda()
    {
        GameObject prefab = Objeto(0f, 0f, "zombie");
        // Out of the scene, the template itself is never found as a zombie.
        Motor.FueraDeEscena(prefab);
        var spawner = Objeto(0f, 0f).AddComponent<spawnInfinite>();
        spawner.prefabsToSpawn = new[] { prefab };
        spawner.spawnLocations = new[] { Objeto(-3f, 0f).transform, Objeto(3f, 0f).transform };
        // Nothing at 235 frames (about 3.92 s) and one copy by 245 frames (about 4.08 s): the
        // first copy comes at about 4 s.
        Fotogramas(235);
        Assert.Empty(GameObject.FindGameObjectsWithTag("zombie"));
        Fotogramas(10);
        GameObject copia = Assert.Single(GameObject.FindGameObjectsWithTag("zombie"));
        // It stands at x -3 or 3, depending on which location was drawn.
        Assert.Equal(3f, System.Math.Abs(copia.transform.position.x));
        Assert.Equal(1, spawner.contador);

        // A second active zombie joins the copy; Destroy acts at the end of a frame, so each
        // DecrementCounter is followed by a frame before counting.
        Objeto(0f, 0f, "zombie");
        spawner.contador = 6;
        spawner.DecrementCounter();
        Fotogramas();
        // With contador 6, one of the two zombies is gone.
        Assert.Single(GameObject.FindGameObjectsWithTag("zombie"));
        spawner.contador = 3;
        spawner.DecrementCounter();
        Fotogramas();
        // With contador 3, the remaining zombie stays.
        Assert.Single(GameObject.FindGameObjectsWithTag("zombie"));
    }

    [Fact]
    public void LasPuertasSeAbrenAlLlegarASuNumeroYUnaSalidaLoBaja()
    {
        // All three zones, radius 1, sit at the origin, so each new zombie overlaps all of them.
        var puerta10 = Zona<contadorDePersonajes>();
        puerta10.puerta = Objeto(0f, 9f);
        puerta10.mensaje = Objeto(0f, 9f);
        puerta10.textoContador = Texto<TextMeshPro>();
        var puerta25 = Zona<contadorDePersonajes1>();
        puerta25.camion = Objeto(0f, 9f);
        puerta25.textoContador = Texto<TextMeshPro>();
        var puerta40 = Zona<contadorDePersonajes2>();
        puerta40.puerta = Objeto(0f, 9f);
        puerta40.mensaje = Objeto(0f, 9f);
        puerta40.textoContador = Texto<TextMeshPro>();

        GameObject ultimo = null;
        for (int i = 1; i <= 40; i++)
        {
            ultimo = ConCollider(0f, 0f, "zombie");
            Fotogramas();
            // Gate 10 opens from the tenth zombie on, the truck hides from the 25th, and gate 40
            // opens at the 40th.
            Assert.Equal(i >= 10, puerta10.puertaAbierta);
            Assert.Equal(i < 25, puerta25.camion.activeSelf);
            Assert.Equal(i >= 40, puerta40.puertaAbierta);
        }
        Assert.False(puerta10.puerta.activeSelf || puerta40.puerta.activeSelf);
        Assert.True(puerta10.mensaje.activeSelf && puerta40.mensaje.activeSelf);
        Assert.Equal("40/40", puerta40.textoContador.text);

        // Moving the last zombie away fires OnTriggerExit in each zone; counts drop to 39, and the
        // text shows count/target even past the target, as in 39/10.
        ultimo.transform.position = new Vector3(10f, 0f, 0f);
        Fotogramas();
        Assert.Equal("39/10", puerta10.textoContador.text);
        Assert.Equal("39/25", puerta25.textoContador.text);
        Assert.Equal("39/40", puerta40.textoContador.text);
    }

    static GameManager NuevoGameManager()
    {
        var gestor = Objeto(0f, 0f).AddComponent<GameManager>();
        gestor.texto = Texto<TextMeshProUGUI>();
        gestor.nivel = Texto<TextMeshProUGUI>();
        // The panels start hidden, as they would in a scene.
        gestor.PausaMenu = Objeto(0f, 0f);
        gestor.PausaMenu.SetActive(false);
        gestor.Options = Objeto(0f, 0f);
        gestor.Options.SetActive(false);
        gestor.pantallaNegra = Objeto(0f, 0f).AddComponent<Image>();
        // Only its puertaAbierta is read here.
        gestor.puerta = Objeto(0f, 0f).AddComponent<contadorDePersonajes>();
        // Inactive, so this gate's own script never runs; the tests set puertaAbierta by hand.
        gestor.puerta.gameObject.SetActive(false);
        return gestor;
    }

    [Fact]
    public void GameManagerMuestraElHudYLlevaElMenuDePausa()
    {
        GameManager gestor = null;
        // The manager lives in a scene of its own so that Reiniciar can rebuild it.
        Motor.Iniciar(("SampleScene", () => gestor = NuevoGameManager()));
        CambioColor.People = 3;
        Fotogramas();
        // The HUD shows People as a number and, with numNivel unset, the level as Lv:1.
        Assert.Equal("3", gestor.texto.text);
        Assert.Equal("Lv:1", gestor.nivel.text);

        // Escape is pressed for one frame and pauses the game: timeScale goes to 0 and the pause
        // menu shows.
        Input.pulsadas.Add(KeyCode.Escape);
        Fotogramas();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(gestor.PausaMenu.activeSelf);
        // Called directly, as the button would call it.
        gestor.Continuar();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(gestor.PausaMenu.activeSelf);

        Input.pulsadas.Add(KeyCode.Escape);
        Fotogramas();
        // Opciones swaps the pause menu for the options panel.
        gestor.Opciones();
        Assert.True(gestor.Options.activeSelf);
        Assert.False(gestor.PausaMenu.activeSelf);
        GameManager anterior = gestor;
        gestor.Reiniciar();
        Fotogramas();
        // The reload runs the builder again, so gestor is a new manager, and timeScale is back at
        // 1.
        Assert.NotSame(anterior, gestor);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void GameManagerCambiaDeEscenaSoloConLaPuertaAbierta()
    {
        GameManager gestor = null;
        Motor.Iniciar(("SampleScene", () => gestor = NuevoGameManager()), ("1", null), ("créditos", null));
        Fotogramas();
        // With the gate closed, neither E nor F changes the scene.
        Input.pulsadas.UnionWith(new[] { KeyCode.E, KeyCode.F });
        Fotogramas();
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);

        gestor.puerta.puertaAbierta = true;
        Input.pulsadas.Add(KeyCode.E);
        Fotogramas();
        Assert.Equal("1", SceneManager.GetActiveScene().name);

        // Reloading index 0 builds a new manager whose gate is closed, so it is opened again
        // before F.
        SceneManager.LoadScene(0);
        Fotogramas();
        gestor.puerta.puertaAbierta = true;
        Input.pulsadas.Add(KeyCode.F);
        Fotogramas();
        Assert.Equal("créditos", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OverlordFijaLasPersonasAlEmpezar()
    {
        var overlord = Objeto(0f, 0f).AddComponent<Overlord>();
        overlord.noPersonas = 4;
        overlord.texto = Texto<TextMeshProUGUI>();
        overlord.nivel = Texto<TextMeshProUGUI>();
        CambioColor.People = 9;
        // Start overwrites People (9) with noPersonas (4).
        Fotogramas();
        Assert.Equal(4, CambioColor.People);
    }

    [Fact]
    public void CreditosEsperanSubenYVuelvenAEmpezarPasadoElTope()
    {
        var creditosFinales = Objeto(0f, 0f).AddComponent<creditos>();
        // 110 frames, about 1.83 s, leave the credits at y 0; by 130 frames, about 2.17 s, they
        // have begun to rise.
        Fotogramas(110);
        Assert.Equal(0f, creditosFinales.transform.position.y);
        Fotogramas(20);
        Assert.True(creditosFinales.transform.position.y > 0f);
        creditosFinales.transform.position = new Vector3(0f, 2999f, 0f);
        Fotogramas();
        // From y 2999 one frame takes them past the top and back to -5.
        Assert.Equal(-5f, creditosFinales.transform.position.y);
    }

    [Fact]
    public void MusicaPoneUnaFuenteYRepiteSuClip()
    {
        GameObject objeto = Objeto(0f, 0f);
        var musicaDeFondo = objeto.AddComponent<musica>();
        musicaDeFondo.clipDeAudio = Clip(1f);
        Fotogramas(120);
        AudioSource fuente = objeto.GetComponent<AudioSource>();
        Assert.Same(musicaDeFondo.clipDeAudio, fuente.clip);
        // After 2 s a 1 s clip still plays, which the stub's isPlaying allows only with loop set
        // or a Play within the last second.
        Assert.True(fuente.isPlaying);
    }

    [Fact]
    public void RisasSubeElFondoHastaUnoYDaUnClipACadaZombie()
    {
        GameObject objeto = Objeto(0f, 0f);
        AudioSource fondo = objeto.AddComponent<AudioSource>();
        var risasZombies = objeto.AddComponent<risas>();
        risasZombies.backgroundAudioClip = Clip(60f);
        risasZombies.zombieAudioClips = new[] { Clip(1f), Clip(1f) };
        GameObject zombie = Objeto(0f, 0f, "zombie");
        Fotogramas(60);
        // After one second the background volume is 0.15.
        Assert.Equal(0.15f, fondo.volume, 0.001f);
        AudioSource risa = zombie.GetComponent<AudioSource>();
        // The zombie was given an AudioSource holding one of the laugh clips at volume 0.5.
        Assert.Contains(risa.clip, risasZombies.zombieAudioClips);
        Assert.Equal(0.5f, risa.volume);
        Fotogramas(1200);
        // After 21 s in all the volume has reached 1, and the 1 s laugh still plays, so it loops
        // or is played again.
        Assert.Equal(1f, fondo.volume);
        Assert.True(risa.isPlaying);
    }
}
