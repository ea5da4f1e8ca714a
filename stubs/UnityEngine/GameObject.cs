// Stand-in for the Unity engine (not Unity): GameObject, Component, Behaviour, MonoBehaviour and
// Transform. An object made with new GameObject() is in the scene; one loaded by Resources (or made
// by Engine.Prefab) is an asset that only Instantiate brings into the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, inScene;
        bool selfActive = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { Register(); }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool unregistered)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
        }

        /// Puts the object and its tree in the scene and wakes their components.
        internal void Register()
        {
            var all = Tree().ToList();
            foreach (GameObject go in all) { go.inScene = true; Engine.objects.Add(go); }
            foreach (GameObject go in all)
                if (go.activeInHierarchy) foreach (Component c in go.components.ToList()) Engine.Wake(c);
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject go in child.gameObject.Tree()) yield return go;
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } internal set { selfActive = value; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeSelf; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (value == selfActive) return;
            var before = Tree().Where(g => g.activeInHierarchy).ToList();
            selfActive = value;
            if (!inScene) return;
            foreach (GameObject go in Tree())
            {
                bool was = before.Contains(go);
                if (was == go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToList())
                {
                    if (go.activeInHierarchy) Engine.Wake(c);
                    else if (c is Behaviour && ((Behaviour)c).enabled) { Engine.StopCoroutines(c); Engine.Send(c, "OnDisable"); }
                }
            }
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            // As Unity's serializer does, a serialized list or array field is never null.
            foreach (FieldInfo f in SerializedFields(t))
                if (f.GetValue(c) == null && (f.FieldType.IsArray || (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))))
                    f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
            c.gameObject = this;
            components.Add(c);
            if (inScene && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c)); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Tree().Where(g => includeInactive || g.activeInHierarchy || !inScene).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>
        /// A message that no component takes is dropped here; Unity's default option logs an error
        /// when there is no receiver.
        /// </summary>
        public void SendMessage(string method) { foreach (Component c in components.ToList()) Engine.Send(c, method); }
        public void SendMessage(string method, object value) { foreach (Component c in components.ToList()) Engine.Send(c, method, value); }

        public static GameObject Find(string name)
        {
            string[] path = name.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy || go.name != path[0]) continue;
                Transform t = go.transform;
                for (int i = 1; i < path.Length && t != null; i++) t = t.Find(path[i]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        /// <summary>
        /// Any string works as a tag here, and an unknown one gives an empty array; Unity throws
        /// for a tag not defined in its tag manager.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }

        internal void Kill()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToList()) child.gameObject.Kill();
            foreach (Component c in components.ToList()) Engine.Retire(c);
            if (transform.parent != null) transform.parent.children.Remove(transform);
            destroyed = true;
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } internal set { go = value; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type t) { return go.GetComponent(t); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string method) { go.SendMessage(method); }
        public void SendMessage(string method, object value) { go.SendMessage(method, value); }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (!go.inScene || !go.activeInHierarchy) return;
                // Disabling a behaviour here also stops its coroutines; in Unity they keep
                // running, and only deactivating the object stops them.
                if (value) Engine.Wake(this);
                else { Engine.StopCoroutines(this); Engine.Send(this, "OnDisable"); }
            }
        }
        public bool isActiveAndEnabled { get { return on && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string method) { return StartCoroutine((IEnumerator)Engine.Call(this, method)); }
        public Coroutine StartCoroutine(string method, object value) { return StartCoroutine((IEnumerator)Engine.Call(this, method, value)); }
        public void StopCoroutine(IEnumerator routine) { Engine.coroutines.RemoveAll(c => c.owner == this && c.routine == routine); }
        public void StopCoroutine(Coroutine routine) { Engine.coroutines.Remove(routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }

        public void Invoke(string method, float time) { Engine.invokes.Add(new Engine.Timer { owner = this, method = method, at = Time.time + time, repeat = -1 }); }
        public void InvokeRepeating(string method, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Timer { owner = this, method = method, at = Time.time + time, repeat = repeatRate });
        }
        public void CancelInvoke() { Engine.invokes.RemoveAll(t => t.owner == this); }
        public void CancelInvoke(string method) { Engine.invokes.RemoveAll(t => t.owner == this && t.method == method); }
        public bool IsInvoking(string method) { return Engine.invokes.Any(t => t.owner == this && t.method == method); }
        public bool IsInvoking() { return Engine.invokes.Any(t => t.owner == this); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) position = world;
            if (p != null && p.gameObject.inScene && !gameObject.inScene) gameObject.Register();
        }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        public Transform Find(string name)
        {
            string[] path = name.Split('/');
            Transform t = this;
            foreach (string part in path)
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }
        public void DetachChildren() { foreach (Transform c in children.ToList()) c.SetParent(null); }

        public Vector3 position
        {
            // World position only adds the parents' local positions; Unity also applies each
            // parent's rotation and scale.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }
        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }
        /// <summary>
        /// Rotation is the local one here, with no parent rotations composed in as Unity does for
        /// world rotation.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
        public void Translate(Vector3 v) { localPosition += v; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        /// <summary>
        /// Every Translate adds to localPosition unrotated and ignores the Space argument; Unity
        /// moves along local axes for Self and world axes for World.
        /// </summary>
        public void Translate(Vector3 v, Space space) { Translate(v); }
        /// <summary>
        /// Euler angles are added rather than rotations composed as in Unity, so results differ
        /// when turns are about more than one axis.
        /// </summary>
        public void Rotate(Vector3 euler) { eulerAngles = eulerAngles + euler; }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
    }

    public enum Space { World, Self }
}
