// Stand-in for the Unity engine (Unity 3): objects and components, only the members that the
// game's scripts call. Messages are found by name and run by the player loop in Host.cs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Host.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Public array and GUIStyle fields start non-null, as Unity's serializer leaves them.
		public Component AddComponent(Type type)
		{
			// Unity's AddComponent runs Awake at once on an active object, but this stub runs
			// nothing here; Host.LoadLevel sends Awake only to components that exist once the
			// scene builder returns.
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (field.GetValue(component) != null)
					continue;
				if (field.FieldType.IsArray)
					field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), new int[field.FieldType.GetArrayRank()]));
				else if (field.FieldType == typeof(GUIStyle))
					field.SetValue(component, new GUIStyle());
			}
			components.Add(component);
			return component;
		}

		public Component GetComponent(string type)
		{
			return components.Find(c => c.GetType().Name == type);
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public static GameObject Find(string name)
		{
			return Host.objects.Find(o => o.active && o.name == name);
		}
	}

	public class Component
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }

		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		// The scenes here give no object children: the message goes to this object's components.
		public void BroadcastMessage(string methodName)
		{
			foreach (Component component in gameObject.components.ToArray())
				Host.Send(component, methodName);
		}
	}

	public class Transform : Component
	{
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;

		/// <summary>
		/// Unity's print writes to the log through Debug.Log, while this stub writes to standard
		/// output.
		/// </summary>
		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class Texture2D
	{
		public string name;
		public int width;
		public int height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class GUIStyle
	{
	}

	public class AudioClip
	{
		public string name;
	}

	// Prints what it plays, as the host's speaker.
	public class AudioSource : Behaviour
	{
		public bool loop;
		public AudioClip clip;

		public void Play()
		{
			Console.WriteLine("music: " + Name(clip) + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			Console.WriteLine("music stopped");
		}

		public void PlayOneShot(AudioClip sound)
		{
			Console.WriteLine("sound: " + Name(sound));
		}

		private static string Name(AudioClip sound)
		{
			return sound == null ? "(none)" : sound.name;
		}
	}
}
