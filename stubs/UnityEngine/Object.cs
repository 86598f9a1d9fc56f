// A plain stand-in for the Unity engine: objects, their components and their copies.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public virtual string name { get; set; }

		/// <summary>
		/// Copies the object with its children and components; fields that point inside the original
		/// point at the copies, and renderers get their own material.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<object, object> ();
			// Only GameObjects can be copied here, as a component passed in throws on this cast,
			// while Unity also instantiates a single component.
			var copy = ((GameObject)original).Copy (map, null);
			foreach (var pair in map.Where (p => p.Key is Component && !(p.Key is Transform)).ToList ()) {
				for (var t = pair.Key.GetType (); t != typeof (Component) && t != typeof (MonoBehaviour); t = t.BaseType) {
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue (pair.Key), mapped;
						if (v != null && map.TryGetValue (v, out mapped))
							v = mapped;
						else if (v is Material)
							v = ((Material)v).Copy ();
						// Every instance field is copied here, private or not, whereas Unity
						// copies only serialized fields and leaves the others at their defaults.
						f.SetValue (pair.Value, v);
					}
				}
			}
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>Takes the object and its children out at the end of the frame.</summary>
		public static void Destroy (Object obj) {
			// A component passed in throws on this cast here, while Unity's Destroy also removes a
			// single component; this stub also takes no delay argument.
			Player.destroyed.Add ((GameObject)obj);
		}
	}

	public class GameObject : Object {

		internal List<Component> components = new List<Component> ();
		private bool active = true;

		public GameObject (string name) {
			this.name = name;
			Player.objects.Add (this);
			transform = AddComponent<Transform> ();
		}

		public Transform transform { get; private set; }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
		}

		public Renderer renderer {
			get { return GetComponent<Renderer> (); }
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new () {
			var component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find (string name) {
			return Player.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		internal GameObject Copy (Dictionary<object, object> map, Transform parent) {
			var copy = new GameObject (name);
			copy.active = active;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (var c in components.Skip (1)) {
				var component = (Component)System.Activator.CreateInstance (c.GetType ());
				component.gameObject = copy;
				copy.components.Add (component);
				map[c] = component;
			}
			foreach (var child in transform.children.ToList ())
				child.gameObject.Copy (map, copy.transform);
			return copy;
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Renderer renderer {
			get { return gameObject.renderer; }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource> (); }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {

		internal bool started;

		/// <summary>
		/// Runs the named method; an IEnumerator one runs to its first yield and goes on when its
		/// WaitForSeconds has passed in game time.
		/// </summary>
		public void StartCoroutine (string methodName) {
			Player.Resume (this, Player.Call (this, methodName) as IEnumerator);
		}
	}

	/// <summary>position is the parent's position plus localPosition, with no rotation or scale.</summary>
	public class Transform : Component {

		internal List<Transform> children = new List<Transform> ();
		private Transform parent_transform;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;

		public Vector3 position {
			get { return parent_transform == null ? localPosition : parent_transform.position + localPosition; }
			set { localPosition = parent_transform == null ? value : value - parent_transform.position; }
		}

		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent {
			get { return parent_transform; }
			set {
				var world = position;
				if (parent_transform != null)
					parent_transform.children.Remove (this);
				parent_transform = value;
				if (value != null)
					value.children.Add (this);
				position = world;
			}
		}
	}

	public class Renderer : Component {

		public Material material = new Material ();
	}

	public class Material {

		public Texture mainTexture;
		public Shader shader;
		private Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		private Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public Color GetColor (string propertyName) {
			Color color;
			colors.TryGetValue (propertyName, out color);
			return color;
		}

		public void SetColor (string propertyName, Color color) {
			colors[propertyName] = color;
		}

		public Vector2 GetTextureOffset (string propertyName) {
			Vector2 offset;
			offsets.TryGetValue (propertyName, out offset);
			return offset;
		}

		public void SetTextureOffset (string propertyName, Vector2 offset) {
			offsets[propertyName] = offset;
		}

		internal Material Copy () {
			return new Material { mainTexture = mainTexture, shader = shader,
				colors = new Dictionary<string, Color> (colors), offsets = new Dictionary<string, Vector2> (offsets) };
		}
	}

	public class Shader : Object {

		public static Shader Find (string name) {
			// Any name gives a new shader in this stub, never null, unlike Unity, which returns
			// null for a shader it cannot find.
			return new Shader { name = name };
		}
	}

	/// <summary>Blank placeholders for the art and the sounds: a name and nothing more.</summary>
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class AudioClip : Object { }

	public class TextMesh : Component {

		public string text;
	}

	public class BoxCollider : Component {

		public Vector3 size;
	}

	/// <summary>The speaker's stand-in: prints what it plays.</summary>
	public class AudioSource : Component {

		public void PlayOneShot (AudioClip clip) {
			// Nothing is played here: the clip's name is printed to standard output instead, and
			// volume, pitch and mute are not modelled.
			System.Console.WriteLine ("sound " + clip.name);
		}
	}
}
