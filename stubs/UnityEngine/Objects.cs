// Stand-in of the Unity engine's object model (UnityEngine 4.x): Object with the engine's null,
// GameObject, Component, Transform, Behaviour and MonoBehaviour, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		/// <summary>A destroyed object equals null and is false, as in the engine.</summary>
		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static Object Instantiate(Object original) => Instantiate(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Instantiate(original, (Vector3?)position, rotation);

		static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			// Only a GameObject or a Component can be copied here. Any other Object, such as a
			// Material, fails the cast, and null throws NullReferenceException. The engine copies
			// any Object and throws ArgumentException on null.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.CloneInto(null, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
			foreach (var pair in map)
				if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
			copy.SetInScene(true);
			Engine.Awaken(copy);
			return original is GameObject ? copy : map[original];
		}

		/// <summary>Points the references that a copied component holds into the copied hierarchy.</summary>
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			// Object references held in a List are left pointing at the original here; the engine
			// also remaps serialized lists.
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object to)) f.SetValue(c, to);
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						Array b = (Array)a.Clone();
						for (int i = 0; i < b.Length; i++)
							if (b.GetValue(i) is Object e && map.TryGetValue(e, out Object te)) b.SetValue(te, i);
						f.SetValue(c, b);
					}
				}
		}

		internal Object Copy() => (Object)MemberwiseClone();

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		/// <summary>Takes effect at the end of the frame, or after the delay.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (obj) Engine.pendingDestroys.Add((obj, Time.time + t));
		}
		public static void DestroyImmediate(Object obj)
		{
			if (obj) Engine.DestroyNow(obj);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool activeSelf = true, inScene;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			SetInScene(true);
		}
		GameObject(bool _) { }

		/// <summary>Takes the object and its children out of the scene, as a prefab is kept.</summary>
		public GameObject AsPrefab() { SetInScene(false); return this; }

		internal void SetInScene(bool on)
		{
			if (inScene != on) { inScene = on; if (on) Engine.objects.Add(this); else Engine.objects.Remove(this); }
			foreach (Transform child in transform.children) child.gameObject.SetInScene(on);
		}

		internal GameObject CloneInto(Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(true) { name = name, tag = tag, layer = layer, activeSelf = activeSelf };
			map[this] = copy;
			foreach (Component c in components)
			{
				// MemberwiseClone copies every field, including private unserialized ones. The
				// engine copies only serialized fields, so other fields start from their defaults
				// in its copy.
				Component k = (Component)c.Copy();
				k.gameObject = copy;
				if (k is Behaviour b) { b.awoken = b.started = false; b.coroutines = new List<Coroutine>(); }
				k.Cloned();
				copy.components.Add(k);
				map[c] = k;
			}
			copy.transform = (Transform)map[transform];
			copy.transform.children = new List<Transform>();
			copy.transform.parentTransform = parent;
			parent?.children.Add(copy.transform);
			foreach (Transform child in transform.children) child.gameObject.CloneInto(copy.transform, map);
			return copy;
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>Active, in the scene and not destroyed: what the engine updates and finds.</summary>
		internal bool Live => inScene && !destroyed && activeInHierarchy;

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) Engine.Awaken(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Awaken(this);
			return c;
		}

		public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);

		public T[] GetComponentsInChildren<T>() where T : class
		{
			var found = new List<T>();
			if (activeInHierarchy) found.AddRange(components.Where(c => !c.destroyed).OfType<T>());
			foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		/// <summary>
		/// The name is matched whole here; the engine's Find also reads a name with '/' as a path
		/// down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.Live && g.name == name);
		/// <summary>
		/// A tag that no object has gives null here even if the tag is not defined; the engine
		/// throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.Live && g.tag == tag);

		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public Camera camera => GetComponent<Camera>();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public Renderer renderer => gameObject.renderer;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => gameObject.audio;
		public Animation animation => gameObject.animation;
		public Camera camera => gameObject.camera;
		/// <summary>Gives a copy made by Instantiate its own state where a field copy would share it.</summary>
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { routine = routine };
			if (routine.MoveNext()) coroutines.Add(co);
			return co;
		}

		public Coroutine StartCoroutine(string methodName) =>
			StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null));
	}

	public class Transform : Component
	{
		Vector3 local;
		Quaternion localRot = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get => parentTransform;
			set
			{
				// Position and rotation are restored after reparenting, but localScale is left as
				// is, so the world scale changes; the engine also keeps the world scale.
				Vector3 p = position; Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p; rotation = r;
				gameObject.SetInScene(value == null ? gameObject.inScene : value.gameObject.inScene);
			}
		}

		public Vector3 localPosition { get => local; set => local = value; }
		public Quaternion localRotation { get => localRot; set => localRot = value; }
		public Vector3 position
		{
			get => parent == null ? local : parent.TransformPoint(local);
			set => local = parent == null ? value : parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parent == null ? localRot : parent.rotation * localRot;
			set => localRot = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
		}

		/// <summary>Degrees about the object's own axes.</summary>
		public void Rotate(Vector3 eulerAngles) => localRot = localRot * Quaternion.Euler(eulerAngles);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
				if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
			return t;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so AddComponent here never adds the required component, as the
		/// engine does.
		/// </summary>
		public RequireComponent(Type type) { }
	}
}
