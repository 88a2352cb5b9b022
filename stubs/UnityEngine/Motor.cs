// Stand-in for the game engine (not the engine itself): the scenes of the build, the frame loop,
// time, keys, the log and scene loading. The host registers the scenes and calls Motor.Fotograma once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Motor
    {
        /// <summary>The objects of the active scene.</summary>
        public static readonly List<GameObject> objetos = new List<GameObject>();
        /// <summary>Set by Application.Quit: the host ends.</summary>
        public static bool salir;

        internal static (string nombre, Action construir)[] escenas = { };
        internal static int activa, pendiente = -1;
        internal static readonly List<GameObject> destruidos = new List<GameObject>();
        /// <summary>The Invoke calls still to run.</summary>
        public static readonly List<(MonoBehaviour duenio, string metodo, float hora)> invocaciones = new List<(MonoBehaviour, string, float)>();
        static readonly List<Rutina> rutinas = new List<Rutina>();
        static HashSet<(SphereCollider, SphereCollider)> pares = new HashSet<(SphereCollider, SphereCollider)>();
        static int fotograma;

        class Rutina
        {
            public MonoBehaviour duenio;
            public readonly Stack<IEnumerator> pila = new Stack<IEnumerator>();
            public float hasta;
            public int fotograma;
        }

        /// <summary>Registers the build's scenes in order, each with the code that creates its objects, and loads the first.</summary>
        public static void Iniciar(params (string nombre, Action construir)[] escenasDelBuild)
        {
            escenas = escenasDelBuild;
            salir = false;
            Time.timeScale = 1f;
            Time.time = 0f;
            Input.mantenidas.Clear();
            Input.pulsadas.Clear();
            Cargar(0);
        }

        /// <summary>Holds an object outside every scene, as a prefab: not found, not updated, not unloaded.</summary>
        public static void FueraDeEscena(GameObject obj) => objetos.Remove(obj);

        /// <summary>One frame of the given length in seconds.</summary>
        public static void Fotograma(float segundos)
        {
            fotograma++;
            Time.deltaTime = segundos * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour b in Conductas())
                if (!b.iniciado && b.enabled && b.gameObject.activeSelf)
                {
                    b.iniciado = true;
                    Llamar(b, "Start");
                }

            Disparadores();

            foreach (MonoBehaviour b in Conductas())
                if (b.iniciado && b.enabled && b.gameObject.activeSelf) Llamar(b, "Update");

            foreach (var invocacion in invocaciones.Where(i => i.hora <= Time.time).ToList())
            {
                invocaciones.Remove(invocacion);
                if (!Llamar(invocacion.duenio, invocacion.metodo))
                    Debug.LogError($"Invoke: {invocacion.duenio.GetType().Name} has no method {invocacion.metodo}");
            }
            foreach (Rutina rutina in rutinas.ToList())
                if (rutina.fotograma < fotograma && rutina.hasta <= Time.time) Avanzar(rutina);
            rutinas.RemoveAll(r => r.pila.Count == 0);

            foreach (GameObject obj in destruidos)
            {
                objetos.Remove(obj);
                invocaciones.RemoveAll(i => i.duenio.gameObject == obj);
                rutinas.RemoveAll(r => r.duenio.gameObject == obj);
            }
            destruidos.Clear();
            Input.pulsadas.Clear();
            if (pendiente >= 0) Cargar(pendiente);
        }

        static MonoBehaviour[] Conductas() =>
            objetos.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();

        /// <summary>Sends OnTriggerEnter to both objects of each pair of spheres that begins to overlap, OnTriggerExit when it stops.</summary>
        static void Disparadores()
        {
            var activos = objetos.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<SphereCollider>()).Where(c => c.enabled).ToList();
            var ahora = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < activos.Count; i++)
                for (int j = i + 1; j < activos.Count; j++)
                {
                    SphereCollider a = activos[i], b = activos[j];
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    ahora.Add((a, b));
                    if (!pares.Contains((a, b))) Avisar(a, b, "OnTriggerEnter");
                }
            // A pair whose collider was disabled, hidden or destroyed ends without a message.
            foreach (var (a, b) in pares)
                if (!ahora.Contains((a, b)) && activos.Contains(a) && activos.Contains(b)) Avisar(a, b, "OnTriggerExit");
            pares = ahora;
        }

        static void Avisar(Collider a, Collider b, string mensaje)
        {
            foreach (MonoBehaviour m in a.gameObject.GetComponents<MonoBehaviour>()) Llamar(m, mensaje, b);
            foreach (MonoBehaviour m in b.gameObject.GetComponents<MonoBehaviour>()) Llamar(m, mensaje, a);
        }

        /// <summary>Calls a method by name, private ones too; what it throws is logged and the frame goes on.</summary>
        static bool Llamar(MonoBehaviour b, string metodo, params object[] argumentos)
        {
            MethodInfo m = b.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            try { m.Invoke(b, argumentos); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }

        internal static void Arrancar(MonoBehaviour duenio, IEnumerator rutina)
        {
            var nueva = new Rutina { duenio = duenio };
            nueva.pila.Push(rutina);
            rutinas.Add(nueva);
            Avanzar(nueva);
        }

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds game time, an IEnumerator runs first.</summary>
        static void Avanzar(Rutina rutina)
        {
            rutina.fotograma = fotograma;
            rutina.hasta = 0f;
            while (rutina.pila.Count > 0)
            {
                IEnumerator actual = rutina.pila.Peek();
                if (!actual.MoveNext()) { rutina.pila.Pop(); continue; }
                if (actual.Current is IEnumerator anidada) { rutina.pila.Push(anidada); continue; }
                if (actual.Current is WaitForSeconds espera) rutina.hasta = Time.time + espera.segundos;
                return;
            }
        }

        /// <summary>The old scene's objects go and the new one is built; statics stay.</summary>
        static void Cargar(int indice)
        {
            objetos.Clear();
            destruidos.Clear();
            invocaciones.Clear();
            rutinas.Clear();
            pares.Clear();
            activa = indice;
            pendiente = -1;
            escenas[indice].construir?.Invoke();
        }
    }

    public static class Time
    {
        /// <summary>The frame's time times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        /// <summary>Game time: it stands still while timeScale is 0.</summary>
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { A, D, E, F, S, W, Escape }

    public static class Input
    {
        /// <summary>The keys the host holds down.</summary>
        public static readonly HashSet<KeyCode> mantenidas = new HashSet<KeyCode>();
        /// <summary>The keys that go down in the next frame.</summary>
        public static readonly HashSet<KeyCode> pulsadas = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => pulsadas.Contains(key);

        /// <summary>-1, 0 or 1: "Horizontal" from A and D, "Vertical" from S and W.</summary>
        public static float GetAxis(string axisName) =>
            axisName == "Horizontal" ? Eje(KeyCode.D, KeyCode.A) : Eje(KeyCode.W, KeyCode.S);

        static float Eje(KeyCode mas, KeyCode menos) => (mantenidas.Contains(mas) ? 1f : 0f) - (mantenidas.Contains(menos) ? 1f : 0f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static void Quit() => Motor.salir = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>A load takes effect at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            int indice = Array.FindIndex(Motor.escenas, e => e.nombre == sceneName);
            if (indice < 0) Debug.LogError($"Scene '{sceneName}' is not in the build");
            else LoadScene(indice);
        }

        public static void LoadScene(int sceneBuildIndex) => Motor.pendiente = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene { name = Motor.escenas[Motor.activa].nombre, buildIndex = Motor.activa };
    }
}
