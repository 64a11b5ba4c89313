// Stand-in for the Unity engine (Unity 3): the player loop and the services that the game's
// scripts call. Nothing is rendered or played: draws are listed, sounds and calls printed.
// A host program (example/, tests/) registers the scenes, loads one, sets touches and runs frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static HashSet<Component> started = new HashSet<Component>();
		internal static string levelToLoad;

		public static string scene;
		public static List<Touch> touches = new List<Touch>();
		public static List<string> drawn = new List<string>();	// what the last frame drew

		public static void AddScene(string name, Action build)
		{
			scenes[name] = build;
		}

		// Creates all of the scene's objects, then runs Awake on every component.
		public static void LoadLevel(string name)
		{
			objects = new List<GameObject>();
			started.Clear();
			scene = name;
			Console.WriteLine("scene: " + name);
			scenes[name]();
			foreach (GameObject o in objects.ToArray())
				foreach (Component c in o.components.ToArray())
					Send(c, "Awake");
		}

		public static void Frame()
		{
			Run(null);
			Run("Update");
			Run("LateUpdate");
			drawn.Clear();
			Event.current.type = EventType.Repaint;
			Run("OnGUI");
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				LoadLevel(name);
			}
		}

		// The app goes to the background.
		public static void Suspend()
		{
			foreach (GameObject o in objects.ToArray())
				foreach (Component c in o.components.ToArray())
					if (o.active)
						Send(c, "OnApplicationPause", true);
		}

		// Start runs once, before a component's first message; only active objects get either.
		private static void Run(string message)
		{
			foreach (GameObject o in objects.ToArray())
				foreach (Component c in o.components.ToArray())
				{
					if (!o.active)
						continue;
					if (started.Add(c))
						Send(c, "Start");
					if (message != null)
						Send(c, message);
				}
		}

		internal static void Send(Component c, string message, params object[] args)
		{
			MethodInfo method = c.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method != null)
				method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
		}
	}

	public static class Application
	{
		// Takes effect at the end of the frame.
		public static void LoadLevel(string name)
		{
			Host.levelToLoad = name;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open url: " + url);
		}
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
	}

	public static class Time
	{
		public static float deltaTime = 1f / 30;
		public static float timeScale = 1;
	}

	public enum TouchPhase
	{
		Began,
		Stationary
	}

	// position is bottom-up, as Unity's.
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static int touchCount { get { return Host.touches.Count; } }

		public static Touch GetTouch(int index)
		{
			return Host.touches[index];
		}
	}

	public enum EventType
	{
		Repaint
	}

	public class Event
	{
		public static Event current = new Event();
		public EventType type;
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture2D texture)
		{
			Host.drawn.Add("texture " + (texture == null ? "(none)" : texture.name) + " " + screenRect);
		}

		public static void DrawTexture(Rect screenRect, Texture2D texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder)
		{
			DrawTexture(screenRect, texture);
			Host.drawn[Host.drawn.Count - 1] += " from " + sourceRect;
		}

		public static void DrawTexture(Rect screenRect, Texture2D texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color)
		{
			DrawTexture(screenRect, texture, sourceRect, leftBorder, rightBorder, topBorder, bottomBorder);
		}
	}

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style)
		{
			Host.drawn.Add("label " + text.Replace("\n", "|") + " " + position);
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}

	public static class iPhoneUtils
	{
		public static void Vibrate()
		{
			Console.WriteLine("vibrate");
		}
	}
}
