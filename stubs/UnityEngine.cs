// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI and UnityEngine.SceneManagement): only the members
// that src/ calls and the host in example/ needs to drive them. There is no renderer, audio or input here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour
	{
		class PendingInvoke
		{
			public MonoBehaviour script;
			public string method;
			public double wait;
		}

		static readonly List<PendingInvoke> pending = new List<PendingInvoke>();

		public void Invoke(string methodName, float time)
		{
			pending.Add(new PendingInvoke { script = this, method = methodName, wait = time });
		}

		/// <summary>
		/// Counts this frame's scaled time off each pending Invoke and runs those now due. Frames of float
		/// steps that add up to the delay count as reaching it.
		/// </summary>
		public static void RunDueInvokes()
		{
			foreach (PendingInvoke call in pending.ToArray())
			{
				call.wait -= Time.deltaTime;
				if (call.wait < 1e-5)
				{
					pending.Remove(call);
					call.script.GetType().GetMethod(call.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(call.script, null);
				}
			}
		}

		/// <summary>
		/// Drops the Invokes of the scene left behind when another loads.
		/// </summary>
		public static void DropInvokes()
		{
			pending.Clear();
		}
	}

	public class GameObject
	{
		public string name;
		// The host's scene objects start hidden, and the scripts show what they need.
		public bool activeSelf;
		readonly List<object> components = new List<object>();

		public GameObject(string name)
		{
			this.name = name;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : new()
		{
			T component = new T();
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class AudioSource
	{
		public GameObject gameObject;
	}

	public class Canvas
	{
		public bool enabled;
	}

	public class Light
	{
		public float intensity;
	}

	public class Material
	{
		public string name;
	}

	public struct Color
	{
		public static readonly Color white = new Color(1, 1, 1, 1);
		public static readonly Color green = new Color(0, 1, 0, 1);
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public enum KeyCode
	{
		E, M, R, Escape
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public static class Mathf
	{
		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}

		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}
	}

	/// <summary>
	/// Keeps its values from one run to the next in a key=value text file in the working folder. A missing
	/// key reads 0.
	/// </summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		public static int GetInt(string key)
		{
			int value;
			Values().TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			File.WriteAllLines(FileName, values.Select(pair => pair.Key + "=" + pair.Value));
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, int>();
			File.Delete(FileName);
		}

		static Dictionary<string, int> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, int>();
				if (File.Exists(FileName))
				{
					foreach (string line in File.ReadAllLines(FileName))
					{
						int equals = line.IndexOf('=');
						values[line.Substring(0, equals)] = int.Parse(line.Substring(equals + 1));
					}
				}
			}
			return values;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text
	{
		public string text;
	}

	public class Image
	{
		public Color color;
		float fill = 1;

		// Clamped to 0..1, as Unity's is.
		public float fillAmount
		{
			get { return fill; }
			set { fill = Math.Clamp(value, 0f, 1f); }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The scene asked for in this frame, which the host loads when the frame ends, as Unity does.
		public static string Requested;

		public static void LoadScene(string sceneName)
		{
			Requested = sceneName;
		}
	}
}
