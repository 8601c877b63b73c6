// The start: does Unity's part and no more. It builds each scene in code (Scenes), loads the first one, then reads
// commands from standard input, one a line, and does what Unity or Android would do; the game's log is printed.
using System;
using System.Globalization;
using AudienceNetwork;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("Scene: " + scene.name);
		Commands.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Commands.Run(line);
	}
}

public static class Commands
{
	// Only the store's answer to a purchase calls these; the store stand-in answers none.
	static readonly string[] Purchased = { "InAppBought", "OnUnlockItemsBought", "RemoveAds", "RemoveNativeAds" };

	// The time of the frame when the last scene was loaded.
	static float loadedAt;

	static Commands()
	{
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => loadedAt = Time.time;
	}

	public static void Start()
	{
		Scenes.Register();
		loadedAt = -1;
		Application.LoadLevel("StartInterstitialIntro");
		FirstFrames();
	}

	// No input reaches a scene before its first frame: a scene loaded by a command or by its frame gets it now.
	static void FirstFrames()
	{
		Engine.Flush();
		while (loadedAt == Time.time)
			Engine.Step();
	}

	public static void Run(string line)
	{
		if (line.Contains(" #"))
			line = line.Substring(0, line.IndexOf(" #"));
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
			return;
		Console.WriteLine("> " + line);
		string[] words = line.Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			Run(words[0], rest, args);
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentNullException)
		{
			Console.WriteLine("Cannot read: " + line);
		}
		FirstFrames();
	}

	static void Run(string command, string rest, string[] args)
	{
		switch (command)
		{
			case "load":
				Application.LoadLevel(rest);
				break;
			case "send":
				string[] parts = rest.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
				Send(parts[0], parts[1], parts.Length > 2 ? parts[2] : null);
				break;
			case "frame":
				if (rest.Length == 0)
					Engine.Step();
				else
					Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
				break;
			case "mouse":
				Engine.Mouse(args[0], float.Parse(args[1], CultureInfo.InvariantCulture), float.Parse(args[2], CultureInfo.InvariantCulture));
				break;
			case "pause":
			case "resume":
				Engine.Broadcast("OnApplicationPause", command == "pause");
				break;
			case "fill":
				NativeAd.Fill = rest == "none" ? null : rest;
				break;
			case "show":
				GameObject shown = rest.Length > 0 ? GameObject.Find(rest) : null;
				if (rest.Length == 0)
					foreach (GameObject root in Engine.Roots)
						Show(root, 0);
				else if (shown == null)
					Console.WriteLine("No active object " + rest);
				else
					Show(shown, 0);
				break;
			default:
				Console.WriteLine("Unknown command: " + command);
				break;
		}
	}

	// SendMessage, as a button's OnClick or Android's UnitySendMessage; the argument is converted to the parameter's type.
	static void Send(string target, string method, string argument)
	{
		GameObject go = GameObject.Find(target);
		if (Array.IndexOf(Purchased, method) >= 0 || method == "PriceForAllInApps" && argument != null && argument.Contains("true"))
		{
			Console.WriteLine("The store stand-in answers no purchase.");
			return;
		}
		if (go == null)
		{
			Console.WriteLine("No active object " + target);
			return;
		}
		Type type = Engine.ParameterType(go, method);
		object value = argument;
		if (type == typeof(int))
			value = int.Parse(argument);
		else if (type == typeof(float))
			value = float.Parse(argument, CultureInfo.InvariantCulture);
		else if (type == typeof(bool))
			value = bool.Parse(argument);
		else if (type == typeof(GameObject))
			value = GameObject.Find(argument);
		go.SendMessage(method, value);
	}

	// The renderer stand-in: the active hierarchy with each image's sprite and each text's text.
	static void Show(GameObject go, int depth)
	{
		if (!go.activeSelf)
			return;
		string line = new string(' ', depth * 2) + go.name;
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Image image)
				line += image.enabled ? " [" + (image.sprite == null ? "none" : image.sprite.name) + "]" : " [hidden]";
			else if (c is Text text)
				line += " \"" + text.text + "\"";
			else if (c is Animator animator && animator.playing != null)
				line += " <" + animator.playing + ">";
			else if (c is ParticleSystem particles && particles.isPlaying)
				line += " (particles)";
			else if (c is Button button && !button.interactable)
				line += " (not interactable)";
			else if (c is AdvancedMobilePaint.AdvancedMobilePaint paint)
				line += " painted: " + paint.paintedPixels;
		}
		Console.WriteLine(line);
		foreach (Transform child in go.transform)
			Show(child.gameObject, depth + 1);
	}
}
