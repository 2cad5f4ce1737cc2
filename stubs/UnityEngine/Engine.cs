// Stand-in for the game engine's player loop, scene loading and physics: the host runs one frame a
// call (Frame), loads scenes that it registered, and says when two colliders start or stop touching.
// No physics solver and no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Collider, Collider)> contacts = new List<(Collider, Collider)>();
        internal static bool building;

        /// <summary>
        /// One frame: coroutines go on, then Start for new scripts, OnTriggerStay for every contact, Update.
        /// </summary>
        public static void Frame()
        {
            // Coroutines step first here, before Start and Update, unlike Unity, which resumes
            // waiting coroutines after Update in each frame; no FixedUpdate or LateUpdate is sent,
            // though Unity calls both.
            foreach (GameObject o in objects.ToList())
            {
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>())
                {
                    if (!o.activeInHierarchy)
                    {
                        b.routines.Clear();
                    }
                    foreach (Routine r in b.routines.ToList())
                    {
                        if (!r.Step(Time.deltaTime))
                        {
                            b.routines.Remove(r);
                        }
                    }
                }
            }
            foreach (MonoBehaviour b in Running().Where(b => !b.started))
            {
                b.started = true;
                b.Message("Start");
            }
            foreach ((Collider a, Collider b) in contacts.ToList())
            {
                if (a.live && b.live)
                {
                    Send(a, "OnTriggerStay", b);
                    Send(b, "OnTriggerStay", a);
                }
            }
            foreach (MonoBehaviour b in Running())
            {
                if (b.live && b.started)
                {
                    b.Message("Update");
                }
            }
        }

        public static void Touch(Collider a, Collider b)
        {
            // Any two live colliders count as touching here, with no isTrigger or Rigidbody check,
            // unlike Unity, which sends trigger messages only when one collider is a trigger and
            // one of the objects has a Rigidbody.
            if (a.live && b.live)
            {
                contacts.Add((a, b));
                Send(a, "OnTriggerEnter", b);
                Send(b, "OnTriggerEnter", a);
            }
        }

        public static void Part(Collider a, Collider b)
        {
            if (contacts.Remove((a, b)) || contacts.Remove((b, a)))
            {
                Send(a, "OnTriggerExit", b);
                Send(b, "OnTriggerExit", a);
            }
        }

        static List<MonoBehaviour> Running()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.live).ToList();
        }

        static void Send(Collider collider, string method, Collider other)
        {
            // Trigger messages reach only scripts on the collider's own object, unlike Unity,
            // which also sends them to the object of the attached Rigidbody.
            foreach (MonoBehaviour b in collider.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                b.Message(method, other);
            }
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            return new[] { root }.Concat(root.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
        }

        /// <summary>
        /// Awake, once, for the scripts of an object of the scene that has become active, and of its active children.
        /// </summary>
        internal static void Wake(GameObject root)
        {
            if (building || !objects.Contains(root))
            {
                return;
            }
            foreach (MonoBehaviour b in Tree(root).Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    b.Message("Awake");
                }
            }
        }

        internal static void Load(Action build)
        {
            objects.Clear();
            contacts.Clear();
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList())
            {
                Wake(root);
            }
        }

        /// <summary>
        /// Copies the object with its children and components into the scene; references inside the copied
        /// hierarchy are pointed at the copies.
        /// </summary>
        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject clone = Copy(source, null, copies);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (Component c in copies.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object copy))
                        {
                            f.SetValue(c, copy);
                        }
                    }
                }
            }
            Wake(clone);
            return clone;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            objects.Add(copy);
            copy.transform.parent = parent;
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component component = (Component)c.Copy();
                component.gameObject = copy;
                if (component is MonoBehaviour b)
                {
                    b.awoken = b.started = false;
                    b.routines = new List<Routine>();
                }
                copy.components.Add(component);
                copies[c] = component;
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        internal static void Destroy(GameObject obj)
        {
            obj.transform.parent = null;
            foreach (GameObject o in Tree(obj))
            {
                objects.Remove(o);
            }
            obj.activeSelf = false;
        }
    }

    /// <summary>
    /// A running coroutine: it goes on to its next yield once the time it waits for has passed.
    /// </summary>
    internal sealed class Routine
    {
        readonly IEnumerator body;
        float wait;

        internal Routine(IEnumerator body)
        {
            this.body = body;
        }

        /// <summary>
        /// False once the coroutine has ended.
        /// </summary>
        internal bool Step(float delta)
        {
            wait -= delta;
            if (wait > 0f)
            {
                return true;
            }
            if (!body.MoveNext())
            {
                return false;
            }
            wait = body.Current is WaitForSeconds w ? w.seconds : 0f;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
