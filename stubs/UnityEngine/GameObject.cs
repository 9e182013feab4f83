// Stand-in for Unity's engine (UnityEngine): GameObject, its components, tags and activation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool keepOnLoad;
		/// <summary>True for prefabs and other assets: they are neither found, updated nor touched by physics.</summary>
		internal bool isAsset;
		readonly Transform transformField;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}
		public GameObject(string name)
		{
			this.name = name;
			transformField = new Transform();
			transformField.gameObjectField = this;
			components.Add(transformField);
			Host.Register(this);
		}

		public Transform transform { get { return transformField; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy
		{
			get { return activeSelfField && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only sets the flag and, when turned on, wakes scripts; Unity also sends OnEnable and
		/// OnDisable.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelfField = value;
			if (value) WakeHierarchy();
		}

		internal void MarkAsset(bool asset)
		{
			isAsset = asset;
			foreach (Transform child in transform.children) child.gameObject.MarkAsset(asset);
		}

		/// <summary>Awake for the scripts of this object and its children that are active and not yet awake.</summary>
		internal void WakeHierarchy()
		{
			if (!activeInHierarchy || isAsset) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb) mb.Wake();
			foreach (Transform child in transform.children.ToArray()) child.gameObject.WakeHierarchy();
		}

		/// <summary>
		/// RequireComponent and DisallowMultipleComponent are not honoured here, while Unity adds
		/// required components and refuses a second copy of a restricted type.
		/// </summary>
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObjectField = this;
			components.Add(c);
			if (c is MonoBehaviour mb && activeInHierarchy && !isAsset) mb.Wake();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Host.FindType(className)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string className) { Type t = Host.FindType(className); return t == null ? null : GetComponent(t); }
		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() where T : Component { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

		/// <summary>This object and its active children, depth first.</summary>
		internal IEnumerable<GameObject> ActiveTree()
		{
			if (!activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.activeSelf)
					foreach (GameObject go in child.gameObject.ActiveTree()) yield return go;
		}
		public Component[] GetComponentsInChildren(Type type)
		{
			return ActiveTree().SelectMany(go => go.GetComponents(type)).ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }


		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		static IEnumerable<GameObject> Active() { return Host.SceneObjects().Where(go => go.activeInHierarchy); }
		/// <summary>
		/// Compares the whole name only; Unity's GameObject.Find also takes a path through the
		/// hierarchy separated by '/'.
		/// </summary>
		public static GameObject Find(string name) { return Active().FirstOrDefault(go => go.name == name); }
		/// <summary>
		/// A tag that no object carries gives null in this stub, defined or not, unlike Unity,
		/// which throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Active().FirstOrDefault(go => go.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Active().Where(go => go.tag == tag).ToArray(); }
	}
}
