// Stand-in for the game engine (not the engine itself): objects, their components, sound, texts and images.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>A copy in the active scene: name + "(Clone)", tag, active state and each component, fields copied.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copia = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copia.SetActive(original.activeSelf);
            foreach (Component componente in original.componentes.Where(c => c is not Transform))
                copia.componentes.Add(componente.Copiar(copia));
            copia.transform.position = position;
            copia.transform.rotation = rotation;
            return copia;
        }

        /// <summary>The object leaves the scene at the end of the frame, with its coroutines and invokes.</summary>
        public static void Destroy(GameObject obj) => Motor.destruidos.Add(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> componentes = new List<Component>();

        /// <summary>A new object in the active scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Motor.objetos.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => componentes.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var componente = new T { gameObject = this };
            componentes.Add(componente);
            return componente;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Motor.objetos.Where(o => o.activeSelf && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copiar(GameObject duenio)
        {
            var copia = (Component)MemberwiseClone();
            copia.gameObject = duenio;
            return copia;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool iniciado;

        /// <summary>Runs the routine at once up to its first yield; the frame loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine) => Motor.Arrancar(this, routine);
        public void Invoke(string methodName, float time) => Motor.invocaciones.Add((this, methodName, Time.time + time));
        public bool IsInvoking(string methodName) => Motor.invocaciones.Any(i => i.duenio == this && i.metodo == methodName);

        internal override Component Copiar(GameObject duenio)
        {
            var copia = (MonoBehaviour)base.Copiar(duenio);
            copia.iniciado = false;
            return copia;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) =>
            position += relativeTo == Space.World ? translation : rotation * translation;

        public void Rotate(Vector3 axis, float angle) =>
            rotation *= Quaternion.De(System.Numerics.Quaternion.CreateFromAxisAngle(
                System.Numerics.Vector3.Normalize(axis.N), angle * MathF.PI / 180f));
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>A trigger sphere centred on the object's position.</summary>
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    /// <summary>No animation controller: the state's length is what the host sets in duracionEstado.</summary>
    public class Animator : Component
    {
        public float duracionEstado;
        Dictionary<string, bool> parametros = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parametros[name] = value;
        public bool GetBool(string name) => parametros.TryGetValue(name, out bool valor) && valor;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = duracionEstado };

        internal override Component Copiar(GameObject duenio)
        {
            var copia = (Animator)base.Copiar(duenio);
            copia.parametros = new Dictionary<string, bool>(parametros);
            return copia;
        }
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    /// <summary>A silent placeholder: only its name and length.</summary>
    public class AudioClip : Object
    {
        public float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        float volumen = 1f;
        float inicio;
        bool sonando;

        public float volume { get => volumen; set => volumen = Math.Clamp(value, 0f, 1f); }

        public void Play()
        {
            sonando = true;
            inicio = Time.time;
        }

        /// <summary>From Play until the clip's length has passed in game time, or for ever while looping.</summary>
        public bool isPlaying => sonando && clip != null && (loop || Time.time - inicio < clip.length);
    }

    public class WaitForSeconds
    {
        internal readonly float segundos;

        public WaitForSeconds(float seconds) => segundos = seconds;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }
}

namespace UnityEngine.Rendering
{
    // GameManager names this namespace and uses nothing of it; a namespace needs a type to be seen.
    internal class Vacio { }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }
}
