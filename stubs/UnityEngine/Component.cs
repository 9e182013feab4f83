// Stand-in for Unity's engine (UnityEngine): Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectField;

		public GameObject gameObject { get { return gameObjectField; } }
		public Transform transform { get { return gameObjectField.transform; } }
		public override string name { get { return gameObjectField.name; } set { gameObjectField.name = value; } }
		public string tag { get { return gameObjectField.tag; } set { gameObjectField.tag = value; } }

		public GUITexture guiTexture { get { return gameObjectField.guiTexture; } }
		public GUIText guiText { get { return gameObjectField.guiText; } }
		public Animation animation { get { return gameObjectField.animation; } }
		public Renderer renderer { get { return gameObjectField.renderer; } }
		public Collider collider { get { return gameObjectField.collider; } }
		public Rigidbody rigidbody { get { return gameObjectField.rigidbody; } }
		public AudioSource audio { get { return gameObjectField.audio; } }
		public Camera camera { get { return gameObjectField.camera; } }

		public Component GetComponent(Type type) { return gameObjectField.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObjectField.GetComponent<T>(); }
		public Component GetComponent(string className) { return gameObjectField.GetComponent(className); }
		public Component[] GetComponents(Type type) { return gameObjectField.GetComponents(type); }
		public T[] GetComponents<T>() where T : Component { return gameObjectField.GetComponents<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return gameObjectField.GetComponentsInChildren(type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObjectField.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so turning it off or on sends neither OnDisable nor OnEnable, which
		/// Unity sends when its enabled property changes.
		/// </summary>
		public bool enabled = true;
	}

	/// <summary>Base of the game's scripts; the host calls Awake, Start and the updates by name, as Unity does.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awake;
		internal bool started;

		/// <summary>
		/// Sends only Awake, and only once; Unity follows Awake with OnEnable for an enabled
		/// script, which this stub never sends.
		/// </summary>
		internal void Wake()
		{
			if (awake) return;
			awake = true;
			Host.Send(this, "Awake");
		}
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentField; }
			// World position and rotation are kept, but localScale is left as it was, whereas
			// Unity also adjusts the local scale to keep the world scale.
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentField) parentField.children.Remove(this);
				parentField = value;
				if (value) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Transform root { get { return parentField ? parentField.root : this; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				current = current.children.Find(c => c.name == part);
				if (current == null) return null;
			}
			return current;
		}
		public Transform FindChild(string name) { return Find(name); }

		/// <summary>
		/// Private in this stub; Unity exposes lossyScale as a public read-only property.
		/// </summary>
		Vector3 lossyScale { get { return parentField ? Vector3.Scale(parentField.lossyScale, localScale) : localScale; } }

		public Vector3 position
		{
			get { return parentField ? parentField.TransformPoint(localPosition) : localPosition; }
			set { localPosition = parentField ? parentField.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation
		{
			get { return parentField ? parentField.rotation * localRotation : localRotation; }
			set { localRotation = parentField ? Quaternion.Inverse(parentField.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Vector3 point) { LookAt(point, Vector3.up); }
		public void LookAt(Vector3 point, Vector3 worldUp)
		{
			Vector3 dir = point - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, worldUp);
		}

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
	}
}
