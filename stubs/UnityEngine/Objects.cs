// Stand-in for Unity (not the engine): game objects and the components that src/ uses.
// Messages (Awake, Start, Update...) are sent by the frame loop in Loop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Objects have no parents here, so activeSelf alone decides whether an object is active,
    /// unlike Unity's hierarchy.
    /// </summary>
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public Transform transform { get; }

        /// <summary>Activating an object wakes the components that have not had Awake yet.</summary>
        public void SetActive(bool value)
        {
            // Unlike Unity, no OnEnable or OnDisable is sent here; activating an object only sends
            // Awake.
            activeSelf = value;
            if (value) foreach (var component in components.ToList()) component.Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf) component.Wake();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.Find(o => o.activeSelf && o.tag == tag);
    }

    public class Component
    {
        bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Wake()
        {
            if (awoken) return;
            awoken = true;
            Engine.Send(this, "Awake");
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs the named IEnumerator method (private too) to its first yield; the loop resumes it.</summary>
        public void StartCoroutine(string methodName) =>
            Engine.Run(this, (IEnumerator)Engine.Invoke(this, methodName));
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>A circle around its object's position.</summary>
    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill;

        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }
}
