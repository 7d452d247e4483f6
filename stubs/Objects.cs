// Stand-in for the Unity engine, part 2 of 3: objects, components and assets (GameObject, Transform,
// behaviours, colliders, legacy animation, audio, camera, placeholder assets). Not Unity; a plain
// replacement that the scripts run on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A destroyed or missing Object is false, and equal to null.</summary>
	public class Object
	{
		string _name;
		internal bool destroyed;
		public virtual string name { get => _name; set => _name = value; }
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!(bool)a && !(bool)b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		/// <summary>
		/// A GameObject passed here throws an InvalidCastException in this stub, from the cast to
		/// Component, while Unity accepts it and copies it in place.
		/// </summary>
		public static Object Instantiate(Object original) => Instantiate(original, ((Component)original).transform.position, ((Component)original).transform.rotation);

		/// <summary>Copies the original's object with its children and components, and gives back what
		/// stands in the copy for the original.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var copy = source.Copy(source.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
		}

		public static void Destroy(Object obj, float t) => Engine.After(null, t, () => Engine.Remove(obj));
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;

		/// <summary>A new object comes into the loaded scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Add(typeof(Transform));
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Sends no OnDisable or OnEnable message to the object's scripts, unlike Unity, which does
		/// on each change of active state.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (!value) Engine.StopInactive();
		}

		internal Component Add(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			return c;
		}

		/// <summary>As Unity's serializer does, null public fields get "", an empty array or List, or
		/// a new instance of their [Serializable] class.</summary>
		public Component AddComponent(Type type)
		{
			var c = Add(type);
			Fill(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		static void Fill(object o)
		{
			foreach (var f in o.GetType().GetFields())
			{
				var t = f.FieldType;
				if (f.IsNotSerialized || typeof(Object).IsAssignableFrom(t) || f.GetValue(o) != null) continue;
				object v = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
					: t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) ? Activator.CreateInstance(t) : null;
				if (v is not (null or IEnumerable)) Fill(v);
				f.SetValue(o, v);
			}
		}

		internal GameObject Copy(string name)
		{
			var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			foreach (var c in components)
				CopyFields(c, c is Transform ? copy.transform : copy.Add(c.GetType()));
			foreach (var child in transform.children)
			{
				var c = child.gameObject.Copy(child.name).transform;
				c._parent = copy.transform;
				copy.transform.children.Add(c);
			}
			return copy;
		}

		static void CopyFields(object from, object to)
		{
			foreach (var f in from.GetType().GetFields())
				if (!f.IsNotSerialized && !f.IsInitOnly) f.SetValue(to, Copy(f.GetValue(from)));
		}

		/// <summary>Serializable plain classes, arrays and lists are copied; objects are shared.</summary>
		static object Copy(object v)
		{
			if (v is null || v is Object || v is string || v.GetType().IsValueType) return v;
			if (v is Array a)
			{
				var n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Copy(a.GetValue(i)), i);
				return n;
			}
			if (v is IList l)
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) n.Add(Copy(e));
				return n;
			}
			if (!v.GetType().IsDefined(typeof(SerializableAttribute), false)) return v;
			var copy = Activator.CreateInstance(v.GetType());
			CopyFields(v, copy);
			return copy;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		/// <summary>
		/// Matches the exact name only in this stub; Unity also takes a path with slashes, such as
		/// a parent's name, a slash and a child's name.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.Find(o => o.activeInHierarchy && o.name == name);
		/// <summary>
		/// A tag that no object has gives null in this stub, which keeps no list of defined tags,
		/// unlike Unity, which throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.activeInHierarchy && o.tag == tag);
		public Camera camera => GetComponent<Camera>();
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }
		public string tag { get => owner.tag; set => owner.tag = value; }
		public Component GetComponent(Type type) => owner.GetComponent(type);
		public T GetComponent<T>() where T : Component => owner.GetComponent<T>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
	}

	public class Transform : Component
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => _parent;
			set
			{
				var (p, r) = (position, rotation);
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
				(position, rotation) = (p, r);
			}
		}

		public Transform root => _parent is null ? this : _parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.Find(c => c.name == name);

		public Vector3 position
		{
			get => _parent is null ? localPosition : _parent.position + _parent.rotation * localPosition;
			set => localPosition = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
		}

		public Quaternion rotation
		{
			get => _parent is null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>Scripts. Messages reach them by name (Engine); coroutines and invokes end when the
	/// object is deactivated or destroyed.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void Invoke(string methodName, float time) => Engine.After(this, time, () => Engine.Send(this, methodName));
		public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
	}

	/// <summary>For triggers each collider is taken as a sphere around its center.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		internal virtual float radiusOfSphere => 0;
		internal Vector3 worldCenter => transform.position + transform.rotation * center;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override float radiusOfSphere => Math.Max(size.x, Math.Max(size.y, size.z)) / 2;
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2;
		public int direction = 1;
		internal override float radiusOfSphere => radius;
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2;
		internal override float radiusOfSphere => radius;

		/// <summary>Shifts the object, never below the ground at y = 0.</summary>
		public void Move(Vector3 motion)
		{
			var p = transform.position + motion;
			p.y = Math.Max(p.y, 0);
			transform.position = p;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		/// <summary>
		/// Adds the force straight to velocity, and nothing in this stub moves the object by
		/// velocity; Unity's default ForceMode.Force changes velocity by force times the physics
		/// step over the mass and moves the body.
		/// </summary>
		public void AddForce(Vector3 force) { if (!isKinematic) velocity = velocity + force; }
	}

	public struct SoftJointLimit
	{
		public float limit;
	}

	public class CharacterJoint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 axis, swingAxis;
		public SoftJointLimit lowTwistLimit, highTwistLimit, swing1Limit;
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public string name;
		public float length, time, speed = 1;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;
		public readonly List<Transform> mixingTransforms = new List<Transform>();
		public void AddMixingTransform(Transform mix) { if (!mixingTransforms.Contains(mix)) mixingTransforms.Add(mix); }
		public void RemoveMixingTransform(Transform mix) => mixingTransforms.Remove(mix);
	}

	/// <summary>Legacy animation: a playing state's time grows each frame by deltaTime times its
	/// speed; a Loop state loops, the others stop at their length (Default plays once, as in Unity).</summary>
	public class Animation : Behaviour
	{
		internal readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;
		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { name = newName, length = clip.length };

		/// <summary>Plays the state, from 0 unless it is playing, and stops the others of its layer.</summary>
		public void CrossFade(string name)
		{
			// Switches at once with no blend, unlike Unity, whose CrossFade fades in over 0.3
			// seconds by default; a name with no state throws KeyNotFoundException here.
			var s = states[name];
			foreach (var other in states.Values)
				if (other != s && other.layer == s.layer) (other.enabled, other.time) = (false, 0);
			if (!s.enabled) (s.enabled, s.time) = (true, 0);
		}

		internal void Advance()
		{
			foreach (var s in states.Values)
			{
				if (!s.enabled) continue;
				s.time += Time.deltaTime * s.speed;
				if (s.time < s.length) continue;
				if (s.wrapMode != WrapMode.Loop) (s.enabled, s.time) = (false, 0);
				else if (s.length > 0) s.time %= s.length;
			}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip?.name);
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Console.WriteLine($"sound {clip?.name} at {position}");
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	/// <summary>A perspective camera looking along its transform's forward axis.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = MathF.Tan(fieldOfView * MathF.PI / 360) * p.z, w = h * Screen.width / Screen.height;
			return transform.position + transform.rotation * new Vector3((2 * p.x / Screen.width - 1) * w, (2 * p.y / Screen.height - 1) * h, p.z);
		}
	}

	/// <summary>pixelInset is in screen pixels, origin bottom left, as touches are.</summary>
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		/// <summary>
		/// Tests pixelInset alone in this stub; Unity also offsets the rect by the transform's
		/// position, taken as a fraction of the screen.
		/// </summary>
		public bool HitTest(Vector2 screenPosition) => pixelInset.Contains(screenPosition);
	}

	public class GUIStyle
	{
		public string name;
	}
}
