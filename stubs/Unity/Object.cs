// Stand-in for UnityEngine's scene objects: Object, Component, GameObject, Transform and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		// As in Unity, a missing object tests false: if (!font) ...
		public static implicit operator bool (Object exists) {
			return exists != null;
		}

		public override string ToString () {
			return name;
		}
	}

	public class Transform {
		public Vector3 position;
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		// Runs the coroutine to its first yield at once; the player loop resumes it.
		public void StartCoroutine (IEnumerator routine) {
			PlayerLoop.Start(routine);
		}

		public static void print (object message) {
			Debug.Log(message);
		}

		// Calls the method of that name whatever its access, as Unity calls Start, Update and OnGUI.
		internal bool Call (string methodName) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method == null) return false;
			method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			return true;
		}
	}

	public class GameObject : Object {
		// The scene: every GameObject made since the player loop was reset.
		public static readonly List<GameObject> all = new List<GameObject>();

		public Transform transform = new Transform();
		public bool active = true;
		readonly List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			all.Add(this);
		}

		// As Unity does: a public array left null gets an empty one, as the serializer gives, then Awake.
		public Component AddComponent (Type type) {
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			component.name = name;
			foreach (FieldInfo field in type.GetFields()) {
				if (field.FieldType.IsArray && field.GetValue(component) == null) {
					field.SetValue(component, System.Array.CreateInstance(field.FieldType.GetElementType(), 0));
				}
			}
			components.Add(component);
			if (component is MonoBehaviour script) script.Call("Awake");
			return component;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent (Type type) {
			return components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T> () where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public void SetActiveRecursively (bool state) {
			active = state;
		}

		public void SendMessage (string methodName) {
			bool received = false;
			foreach (MonoBehaviour script in Scripts()) {
				received |= script.Call(methodName);
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal List<MonoBehaviour> Scripts () {
			return components.FindAll(component => component is MonoBehaviour).ConvertAll(component => (MonoBehaviour)component);
		}
	}
}
