// Stand-in for the Unity engine (UnityEngine): objects, components and the transform hierarchy.
// Plain: every GameObject made with `new` is in the one open scene; an inactive object stands for a
// prefab (its copies from Instantiate are active). Awake runs when a component is added to an active
// object, or when its object becomes active. Scale is kept per transform but not passed to children.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;
		public virtual string name { get => objectName; set => objectName = value; }

		/// <summary>
		/// The copy keeps the original's name, unlike Unity, which adds "(Clone)" to it, so
		/// GameObject.Find by that name can land on the copy; and the root copy is always made
		/// active, where Unity keeps the source's active state.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.CopyTree(null, map);
			foreach (Object o in map.Values) if (o is Component c) c.Remap(map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(true);
			return (T)map[original];
		}

		// the components of a type on the active objects of the open scene, in the order they were made
		public static Object[] FindObjectsOfType(Type type) =>
			GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Where(type.IsInstanceOfType)).ToArray();

		/// <summary>
		/// Destruction happens at once here, taking the object out of the scene and off its parent
		/// straight away, whereas Unity holds it until after the current update loop.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject g) g.DestroyTree();
			else if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public int layer;
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			scene.Add(this);
		}

		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			active = value;
			if (activeInHierarchy) AwakeTree();
		}

		void AwakeTree() {
			foreach (Component c in components.ToArray()) c.AwakeOnce();
			foreach (Transform child in transform.children.ToArray()) if (child.gameObject.active) child.gameObject.AwakeTree();
		}

		void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (activeInHierarchy) c.AwakeOnce();
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		/// <summary>
		/// Children are searched whether or not they are active, unlike Unity's default for this
		/// overload, which leaves out components on inactive objects.
		/// </summary>
		public Component[] GetComponentsInChildren(Type type) {
			var found = new List<Component>(components.Where(type.IsInstanceOfType));
			foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren(type));
			return found.ToArray();
		}

		public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		internal void DestroyTree() {
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			scene.Remove(this);
			transform.parent?.children.Remove(transform);
		}

		internal GameObject CopyTree(Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(name) { layer = layer, active = parent != null && active };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.CopyPose(transform, parent);
			foreach (Component c in components.Where(c => !(c is Transform))) {
				Component clone = c.Clone();
				copy.Attach(clone);
				map[c] = clone;
			}
			foreach (Transform child in transform.children) child.gameObject.CopyTree(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();
		public GUITexture guiTexture => GetComponent<GUITexture>();

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type);

		internal void AwakeOnce() {
			if (awoken || !(this is MonoBehaviour)) return;
			awoken = true;
			Engine.Send(this, "Awake");
		}

		internal Component Clone() {
			var c = (Component)MemberwiseClone();
			c.awoken = c.started = false;
			return c;
		}

		// points the copy's fields at the copies of the objects that its original pointed at
		internal void Remap(Dictionary<Object, Object> map) {
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(this);
					if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(this, n);
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
						var copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
						f.SetValue(this, copy);
					}
				}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	public enum Space { World, Self }

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localEuler;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		internal void CopyPose(Transform from, Transform newParent) {
			parentTransform = newParent;
			newParent?.children.Add(this);
			localPos = from.localPos;
			localRot = from.localRot;
			localEuler = from.localEuler;
			localScale = from.localScale;
		}

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Quaternion localRotation { get => localRot; set { localRot = value; localEuler = value.eulerAngles; } }
		public Vector3 localEulerAngles { get => localEuler; set { localEuler = value; localRot = Quaternion.Euler(value); } }

		public Vector3 position {
			get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
			set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}
		public Quaternion rotation {
			get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * p;
		public Vector3 InverseTransformPoint(Vector3 p) => Quaternion.Inverse(rotation) * (p - position);
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

		public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
		public void Rotate(Vector3 eulers, Space relativeTo) {
			if (relativeTo == Space.Self) localRotation = localRot * Quaternion.Euler(eulers);
			else rotation = Quaternion.Euler(eulers) * rotation;
		}

		/// <summary>
		/// Only direct children with exactly this name match; Unity also accepts a path such as
		/// "a/b" to reach deeper descendants.
		/// </summary>
		public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
	}
}
