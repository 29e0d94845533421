/*
 * Stand-ins for the game engine's objects and components, with only the members the scripts and
 * the host use. They hold state; the frame loop in Engine.cs makes them act.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get => objectName; set => objectName = value; }

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			// A component passed here is ignored in this stub. Unity would remove that component
			// from its object.
			if (obj is GameObject go)
				Engine.Destroy(go);
		}

		/// <summary>Clones the object with its components, field values and children.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Engine.Instantiate(original, position, rotation);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Add(c);
			return c;
		}

		internal void Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		internal Component Copy()
		{
			// The copy is shallow, so its fields that point at the source's own components or
			// children still point there. Unity's Instantiate remaps such references to the clone.
			var c = (Component)MemberwiseClone();
			if (c is MonoBehaviour b)
				b.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.AddTimer(this, methodName, time, -1);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.AddTimer(this, methodName, time, repeatRate);

		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 place;
		Transform parentTransform;

		/// <summary>The place in the world; the children move with it.</summary>
		public Vector3 position
		{
			get => place;
			set
			{
				var shift = value - place;
				place = value;
				foreach (var child in children)
					child.position += shift;
			}
		}

		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
	}

	/// <summary>A box of the given size around the object's position.</summary>
	public class Collider : Component
	{
		public Vector3 size = new Vector3(0.1f, 0.1f, 0);
		public bool isTrigger;
	}

	public class Collision
	{
		internal Collision(GameObject other) => gameObject = other;

		public GameObject gameObject { get; }
	}

	public class AudioClip : Object
	{
	}

	public class Texture : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			if (clip != null)
				Engine.Print("[sound] " + name + ": " + clip.name);
		}
	}

	public class Animator : Behaviour
	{
		public string state = "";

		public void Play(string stateName)
		{
			state = stateName;
			Engine.Print("[animation] " + name + ": " + stateName);
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1;

		/// <summary>The first camera of the scene.</summary>
		public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		/// <summary>Orthographic projection of a world point to screen pixels.</summary>
		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			// The camera's rotation is ignored here, unlike in Unity.
			var eye = transform.position;
			float aspect = rect.width * Screen.width / (rect.height * Screen.height);
			float u = (point.x - eye.x) / (2 * orthographicSize * aspect) + 0.5f;
			float v = (point.y - eye.y) / (2 * orthographicSize) + 0.5f;
			return new Vector3((rect.x + u * rect.width) * Screen.width, (rect.y + v * rect.height) * Screen.height, point.z - eye.z);
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is ignored in this stub. Unity adds that component when the script is
		/// added.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
