// Plain stand-in for the Unity engine (objects, components, messages, coroutines): written from what
// src/ calls, so that its scripts run here for real. It is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute {
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null and tests false, as in Unity.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			if (!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) {
			// Destruction takes effect at once in this stub, so the object tests as null straight
			// after; Unity's Destroy waits until the end of the current frame.
			if (obj) obj.OnDestroyed();
		}

		internal virtual void OnDestroyed() { destroyed = true; }

		public static T[] FindObjectsOfType<T>() where T : Object {
			// Only components are gathered, so FindObjectsOfType<GameObject>() gives an empty
			// array in this stub, where Unity returns the scene's active GameObjects.
			return Player.objects.ToArray().SelectMany(g => g.GetComponents<T>()).ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") {}

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			attach(transform);
			Player.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// The components that the type requires come first, as the editor adds them.
		public Component AddComponent(Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.m_Type0) == null)
					AddComponent(required.m_Type0);
			Component component = (Component)Activator.CreateInstance(type, true);
			attach(component);
			return component;
		}

		void attach(Component component) {
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
				Player.behaviours.Add((MonoBehaviour)component);
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => c && type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c && c.GetType().Name == type); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { return components.Where(c => c).OfType<T>().ToArray(); }

		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return hierarchy().SelectMany(g => g.GetComponents<T>()).ToArray(); }

		// This object, then its children depth first.
		internal List<GameObject> hierarchy() {
			List<GameObject> all = new List<GameObject> { this };
			foreach (Transform child in transform.children.ToArray())
				all.AddRange(child.gameObject.hierarchy());
			return all;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			if (!Player.Send(new[] { this }, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) {
			if (!Player.Send(hierarchy(), methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// The name must match whole: a name with a slash is not read as a hierarchy path as in
		/// Unity, and there is no check for active objects.
		/// </summary>
		public static GameObject Find(string name) { return Player.objects.FirstOrDefault(g => g && g.name == name); }

		internal override void OnDestroyed() {
			foreach (Transform child in transform.children.ToArray())
				Destroy(child.gameObject);
			foreach (Component component in components.ToArray())
				component.OnDestroyed();
			transform.parent = null;
			Player.objects.Remove(this);
			base.OnDestroyed();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			gameObject.BroadcastMessage(methodName, parameter, options);
		}

		internal override void OnDestroyed() {
			gameObject.components.Remove(this);
			base.OnDestroyed();
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		// Like Unity, a new parent keeps the world pose.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position {
			// There is no scale here, so a child's world position is the parent's plus the
			// parent's rotation times localPosition; Unity also applies the parent's scale.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
	}

	public class Behaviour : Component {}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value) {
			IEnumerator routine = (IEnumerator)Player.Call(this, methodName, value);
			return routine == null ? null : Player.StartRoutine(this, methodName, routine);
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartRoutine(this, null, routine); }

		// Stops the coroutines started under that name, even the one that is running now.
		public void StopCoroutine(string methodName) {
			foreach (Coroutine c in Player.routines.Where(c => c.owner == this && c.name == methodName))
				c.stopped = true;
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Player.invokes.Add(new Player.Invocation { owner = this, name = methodName, at = Player.now + time, rate = repeatRate });
		}

		public void CancelInvoke() { Player.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { Player.invokes.RemoveAll(i => i.owner == this && i.name == methodName); }

		internal override void OnDestroyed() {
			foreach (Coroutine c in Player.routines.Where(c => c.owner == this))
				c.stopped = true;
			CancelInvoke();
			base.OnDestroyed();
		}
	}

	public class YieldInstruction {}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal bool stopped, atEndOfFrame;
		internal double resumeAt;
		internal int frame;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {}
}
