// Stand-in for the Unity engine (not Unity itself): its objects, components and messages, only
// what the game's scripts call. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string ownName;
        internal bool destroyed;
        public virtual string name { get => ownName; set => ownName = value; }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        // The game object itself, or the one a component sits on.
        static GameObject Owner(Object target) => (target as Component)?.gameObject ?? (GameObject)target;

        public static void DontDestroyOnLoad(Object target) => Owner(target).kept = true;

        // Clones the object with its children, components and public field values; references
        // inside the copied tree point at the copies, as Unity's Instantiate does.
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = Owner(original);
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.SetActive(source.activeSelf);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = parent != null && source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parent = parent;
            // Rotation (eulerAngles) is not copied to the clone, unlike Unity's Instantiate, which
            // keeps the rotation.
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
                map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform)
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b)
                ((Behaviour)to).enabled = b.enabled;
            // Only public fields are copied, and plain class or list values end up shared by the
            // original and the copy. Unity's Instantiate also copies private [SerializeField]
            // fields and gives serializable classes and lists their own copies.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                        value = mapped;
                    else if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array arr = (Array)a.Clone();
                        for (int i = 0; i < arr.Length; i++)
                            if (arr.GetValue(i) is Object e && map.TryGetValue(e, out Object m))
                                arr.SetValue(m, i);
                        value = arr;
                    }
                    f.SetValue(to, value);
                }
        }

        /// <summary>
        /// Passing a component destroys its whole game object, and does so at once. Unity's Destroy
        /// on a component removes only that component, and later in the frame.
        /// </summary>
        public static void Destroy(Object target) => Engine.Destroy(Owner(target));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            var before = Engine.Tree(this).Where(g => g.activeInHierarchy).ToList();
            active = value;
            if (value)
                Engine.Wake(Engine.Tree(this).Where(g => g.activeInHierarchy));
            else
                Engine.Sleep(before);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (!Engine.building && activeInHierarchy)
                Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return null;
        }

        // Calls the named method, whatever its visibility, on every script of this object.
        public void SendMessage(string methodName, object value = null)
        {
            if (!Engine.Send(this, methodName, value)) Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
        /// <summary>
        /// Matches the object name only, whereas Unity's GameObject.Find also accepts a path with
        /// slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public Light light => GetComponent<Light>();
        public Animation animation => GetComponent<Animation>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject.activeInHierarchy && Engine.awake.Contains(this))
                    Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine, null);
        public Coroutine StartCoroutine(string methodName) =>
            Engine.Run(this, (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null), methodName);

        public void Invoke(string methodName, float time) => Engine.Run(this, Delayed(methodName, time), "Invoke:" + methodName);
        IEnumerator Delayed(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName, null);
        }
        public void CancelInvoke(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.name == "Invoke:" + methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal string name;
        internal object waitingFor;
        internal int frame;
        internal float until;
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
    public class WaitForEndOfFrame : YieldInstruction { }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localScale = Vector3.one, eulerAngles;

        public Vector3 position
        {
            // The world position only adds up parent positions, leaving out parent rotation and
            // scale, which Unity applies.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        // The world position stays when the parent changes.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 keep = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = keep;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string childName) => children.FirstOrDefault(c => c.name == childName);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        /// <summary>
        /// The Space argument is ignored, so the move is always in world axes, whereas Unity's
        /// Space.Self moves along the object's own axes.
        /// </summary>
        public void Translate(Vector3 translation, Space relativeTo) => position += translation;
        public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);
        /// <summary>
        /// Sets only the yaw from the x and z offsets, leaving pitch at 0, whereas Unity's LookAt
        /// also tilts up or down toward the target.
        /// </summary>
        public void LookAt(Vector3 target) =>
            eulerAngles = new Vector3(0, (float)(Math.Atan2(target.x - position.x, target.z - position.z) * 180 / Math.PI), 0);
    }
}
