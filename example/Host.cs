// Does the Unity editor's part and no more: builds a scene's objects into its script's public fields, runs
// Awake and Start, OnDestroy when the scene is left, frames of Update and due Invokes, loads the scene asked
// for, and takes button clicks and keys from standard input, printing the screen on one line after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using ControlFreak2;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
	const float FrameSeconds = 0.02f;
	// The scenes of the build and the script of each. "Ending" is not part of this project and has none.
	static readonly Dictionary<string, Type> Scenes = new Dictionary<string, Type> { { "Menu", typeof(MenuScreen) }, { "extra", typeof(Pause) }, { "Ending", null } };
	static readonly Dictionary<string, int> ArraySizes = new Dictionary<string, int> { { "Quads", 5 }, { "QuadSpecs", 5 }, { "ContBtn", 4 }, { "level", 36 } };

	public string Scene;
	public MonoBehaviour Script;

	public static void Main()
	{
		Host host = new Host();
		host.Load("Menu");
		Console.WriteLine(host.Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// As in the editor, an exception is written out and the game goes on.
			try
			{
				Console.WriteLine(host.Do(line));
			}
			catch (Exception e)
			{
				Console.WriteLine((e.InnerException ?? e).Message);
			}
		}
	}

	public void Load(string scene)
	{
		Type script = Scenes[scene];
		// The scene left behind is destroyed.
		Call("OnDestroy");
		MonoBehaviour.DropInvokes();
		// Each scene brings its own render settings, and these have no skybox until a script sets one.
		RenderSettings.skybox = null;
		Scene = scene;
		Script = script == null ? null : (MonoBehaviour)Activator.CreateInstance(script);
		if (Script == null)
		{
			return;
		}
		foreach (FieldInfo field in Script.GetType().GetFields())
		{
			field.SetValue(Script, Make(field.FieldType, field.Name));
		}
		Call("Awake");
		Call("Start");
	}

	/// <summary>
	/// Runs one command: "click METHOD [N]", "key NAME", "wait SECONDS", "load SCENE" or "speed N". Returns the
	/// screen after it.
	/// </summary>
	public string Do(string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words[0] == "click")
		{
			object[] arguments = words.Length > 2 ? new object[] { int.Parse(words[2]) } : null;
			Script.GetType().GetMethod(words[1]).Invoke(Script, arguments);
			LoadAsked();
		}
		else if (words[0] == "key")
		{
			CF2Input.Held.Add(Enum.Parse<KeyCode>(words[1]));
			Frame();
			CF2Input.Held.Clear();
		}
		else if (words[0] == "wait")
		{
			for (int frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / FrameSeconds); frames > 0; frames--)
			{
				Frame();
			}
		}
		else if (words[0] == "load")
		{
			Load(words[1]);
		}
		else if (words[0] == "speed")
		{
			((Pause)Script).rtchere.speed = float.Parse(words[1], CultureInfo.InvariantCulture);
		}
		else
		{
			throw new ArgumentException("unknown command: " + command);
		}
		return Screen();
	}

	/// <summary>
	/// The shown objects by field name, each Text's text, the green control button, the speedometer's fill,
	/// whether the loading panel is up, the sun's intensity and the skybox's name, the time scale, and whether
	/// sound is paused and the music object is on.
	/// </summary>
	public string Screen()
	{
		StringBuilder shown = new StringBuilder("[" + Scene + "] shown:");
		StringBuilder rest = new StringBuilder();
		foreach (FieldInfo field in Script == null ? new FieldInfo[0] : Script.GetType().GetFields())
		{
			object value = field.GetValue(Script);
			if (value is GameObject gameObject && gameObject.activeSelf)
			{
				shown.Append(" " + gameObject.name);
			}
			else if (value is GameObject[] array)
			{
				foreach (GameObject item in array)
				{
					if (item.activeSelf)
					{
						shown.Append(" " + item.name);
					}
					if (item.GetComponent<Image>().color.Equals(Color.green))
					{
						rest.Append(" | green " + item.name);
					}
				}
			}
			else if (value is Text text)
			{
				rest.Append(" | " + field.Name + " \"" + text.text + "\"");
			}
			else if (value is AudioSource music)
			{
				rest.Append(" | music " + (music.gameObject.activeSelf ? "on" : "off"));
			}
			else if (value is Image image)
			{
				rest.Append(" | " + field.Name + " " + Number(image.fillAmount));
			}
			else if (value is Canvas canvas)
			{
				rest.Append(" | " + field.Name + (canvas.enabled ? " up" : " down"));
			}
			else if (value is Light light)
			{
				rest.Append(" | " + field.Name + " " + Number(light.intensity));
			}
		}
		if (RenderSettings.skybox != null)
		{
			rest.Append(" | skybox " + RenderSettings.skybox.name);
		}
		return shown.ToString() + rest + " | timeScale " + Number(Time.timeScale) + " | sound " + (AudioListener.pause ? "paused" : "on");
	}

	void Frame()
	{
		Time.deltaTime = FrameSeconds * Time.timeScale;
		Call("Update");
		MonoBehaviour.RunDueInvokes();
		LoadAsked();
	}

	void LoadAsked()
	{
		string scene = SceneManager.Requested;
		SceneManager.Requested = null;
		if (scene != null)
		{
			Load(scene);
		}
	}

	void Call(string method)
	{
		MethodInfo found = Script?.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		if (found != null)
		{
			found.Invoke(Script, null);
		}
	}

	static object Make(Type type, string name)
	{
		if (type == typeof(GameObject[]))
		{
			GameObject[] array = new GameObject[ArraySizes[name]];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = new GameObject(name + "[" + i + "]");
				array[i].AddComponent<Image>();
			}
			return array;
		}
		if (type == typeof(GameObject))
		{
			return new GameObject(name);
		}
		if (type == typeof(Material))
		{
			return new Material { name = name };
		}
		if (type == typeof(AudioSource))
		{
			return new AudioSource { gameObject = new GameObject(name) };
		}
		return Activator.CreateInstance(type);
	}

	static string Number(float value)
	{
		return value.ToString(CultureInfo.InvariantCulture);
	}
}
