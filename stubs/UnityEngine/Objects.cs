// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): components on objects, parent/child transforms, Find, Instantiate as a deep copy,
// Destroy, SetActive and SendMessage by reflection, run by the frame loop in Engine.cs. No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A GameObject keeps its components in a list whose first entry is the Transform attached by
	/// its constructor. Changes to activity, components, enabling or parenting are each reported to
	/// Engine.Refresh. A destroyed flag makes an object test false and compare equal to null, as in
	/// Unity. Transforms store only local position, rotation and scale, and work out world values
	/// by walking up the parent chain on each read.
	/// </summary>
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		static int nextId;
		int instanceId = ++nextId;

		public virtual string name { get => objectName; set => objectName = value; }
		public int GetInstanceID() => instanceId;

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u ? this == u : o is null && !this;
		public override int GetHashCode() => instanceId;
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
		public static void DontDestroyOnLoad(Object o) => Engine.Keep(o);

		/// <summary>A field-by-field copy with a new identity, as Instantiate starts from.</summary>
		internal Object CloneObject()
		{
			Object copy = (Object)MemberwiseClone();
			copy.instanceId = ++nextId;
			copy.destroyed = false;
			return copy;
		}

		public static void Destroy(Object o) => Engine.Destroy(o, 0);
		public static void Destroy(Object o, float delay) => Engine.Destroy(o, delay);
		public static void DestroyImmediate(Object o) => Engine.DestroyNow(o);
		/// <summary>
		/// The allowDestroyingAssets flag is ignored in this stub, while Unity refuses to destroy
		/// an asset unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object o, bool allowDestroyingAssets) => Engine.DestroyNow(o);

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original);
		public static Object Instantiate(Object original) => Engine.Instantiate(original);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Engine.Instantiate(original);
			Transform t = copy is GameObject g ? g.transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep;
		internal readonly int order = Engine.NextOrder();
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when a tag that is not defined
		/// is set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.Register(this);
		}
		public GameObject(string name, params Type[] types) : this(name)
		{
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Refresh(this);
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent(Type type)
		{
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			Engine.Refresh(this);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var found = new List<T>();
			void Walk(GameObject g)
			{
				if (!includeInactive && !g.activeInHierarchy) return;
				found.AddRange(g.GetComponents<T>());
				foreach (Transform child in g.transform.children.ToList()) Walk(child.gameObject);
			}
			Walk(this);
			return found.ToArray();
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		/// <summary>Calls the method of that name on every script of this object, private ones too; one returning
		/// IEnumerator is started as a coroutine.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
			{
				if (mb.destroyed) continue;
				MethodInfo m = Engine.FindMessage(mb.GetType(), methodName, value);
				if (m == null) continue;
				received = true;
				object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
				object result;
				try { result = m.Invoke(mb, args); }
				catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
				if (result is IEnumerator routine) mb.StartCoroutine(routine);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>The active object of that name, or at that path of names ("Parent/Child").</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			foreach (GameObject g in Engine.Objects)
			{
				if (!g.activeInHierarchy || g.name != parts[^1]) continue;
				Transform t = g.transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parent;
					ok = t != null && t.name == parts[i];
				}
				if (ok) return g;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal virtual Component Clone() => (Component)CloneObject();
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set { if (isEnabled == value) return; isEnabled = value; if (gameObject != null) Engine.Refresh(gameObject); }
		}
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableSent;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		internal override Component Clone()
		{
			var copy = (MonoBehaviour)base.Clone();
			copy.awoken = copy.started = copy.enableSent = false;
			copy.coroutines = new List<Coroutine>();
			return copy;
		}

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.stopped = true;
			coroutines.Clear();
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set => SetParent(value, true);
		}

		public void SetParent(Transform newParent) => SetParent(newParent, true);
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = newParent != null ? newParent.lossyScale : Vector3.one;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			Engine.Refresh(gameObject);
		}
		static float Div(float a, float b) => b == 0 ? a : a / b;

		public Vector3 position
		{
			get => parentTransform != null ? parentTransform.TransformPoint(localPosition) : localPosition;
			set => localPosition = parentTransform != null ? parentTransform.InverseTransformPoint(value) : value;
		}
		public Quaternion rotation
		{
			get => parentTransform != null ? parentTransform.rotation * localRotation : localRotation;
			set => localRotation = parentTransform != null ? parentTransform.rotation.Inverse() * value : value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parentTransform != null ? Vector3.Scale(parentTransform.lossyScale, localScale) : localScale;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = rotation.Inverse() * (p - position), s = lossyScale;
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}

		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

		public Transform root => parentTransform == null ? this : parentTransform.root;

		/// <summary>A child by name, or a path of names ("a/b"); inactive children too.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c && c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
}
