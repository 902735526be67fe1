// The start: builds scene "title", then reads one command a line and plays the engine's part for it.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		// --server takes the word after it as the ranking address and skips that word; --offline
		// makes Application.internetReachability report NotReachable; any other word is ignored.
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--server")
				Scenes.serverURL = args[++i];
			else if (args[i] == "--offline")
				Application.offline = true;
		}
		Begin();
		Console.WriteLine("commands: touch, escape, press <Method> [arg], tap <name>, drag <y>, show, quit");
		Console.Write("> ");
		// ReadLine gives null when input ends, which is read as quit, so the loop stops and every
		// script not destroyed gets OnApplicationQuit.
		while (Command(Console.ReadLine() ?? "quit", Console.Out))
			Console.Write("> ");
		return 0;
	}

	/// <summary>
	/// Builds scene "title" and runs its first frames.
	/// </summary>
	public static void Begin()
	{
		// Reset comes first so that nothing from an earlier start in this process stays in the
		// scene or the loop. The builder has to be set before LoadScene calls it.
		Engine.Reset();
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadScene("title");
		Engine.RunUntilIdle(6);
	}

	/// <summary>
	/// Carries out one command, then runs frames until nothing waits; false after quit.
	/// </summary>
	public static bool Command(string line, TextWriter output)
	{
		// For example "press BtnRank 3" gives verb press, method words[1] BtnRank and argument
		// "3"; any words past the third are ignored.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words[0] : "";
		string argument = words.Length > 2 ? words[2] : null;
		// Looked up before the verb is checked because press and tap both send to it. The title
		// scene builds no object of this name, so there those two only print a message.
		GameObject main = GameObject.Find("mainController");
		int number;
		float y;
		if (verb == "quit")
		{
			Engine.Quit();
			return false;
		}
		if (verb == "show")
		{
			Show(output);
			return true;
		}
		if (verb == "touch")
			Engine.Touch();
		else if (verb == "escape")
			Engine.Escape();
		else if ((verb == "press" || verb == "tap") && words.Length > 1 && main == null)
			output.WriteLine("no screen script in scene " + Application.loadedLevelName);
		else if (verb == "press" && words.Length > 1)
		{
			if (argument == null)
				main.SendMessage(words[1]);
			else if (int.TryParse(argument, out number))
				main.SendMessage(words[1], number);
			else
				main.SendMessage(words[1], argument);
		}
		else if (verb == "tap" && words.Length > 1)
		{
			GameObject button = GameObject.Find(words[1]);
			if (button == null)
				output.WriteLine("no active button " + words[1]);
			else
				main.SendMessage("BtnItem", button);
		}
		else if (verb == "drag" && words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
		{
			GameObject content = GameObject.FindWithTag("itemsPanel");
			if (content == null)
				output.WriteLine("no list to drag in scene " + Application.loadedLevelName);
			else
				content.transform.position = new Vector3(content.transform.position.x, y, content.transform.position.z);
		}
		else
		{
			if (verb != "")
				output.WriteLine("unknown command: " + line.Trim());
			// An unknown or empty command runs no frames, and an empty line prints nothing.
			return true;
		}
		// Every other branch runs frames, even one that only printed a message, so Update,
		// coroutines and any scene load that was asked for take place.
		Engine.RunUntilIdle(6);
		return true;
	}

	/// <summary>
	/// The scene's name, then each active object under Canvas that has a Text, Image or Animator, with
	/// its text, sprite or state.
	/// </summary>
	public static void Show(TextWriter output)
	{
		output.WriteLine("scene " + Application.loadedLevelName);
		GameObject canvas = GameObject.Find("Canvas");
		if (canvas != null)
			Show(canvas, "Canvas", output);
	}

	private static void Show(GameObject obj, string path, TextWriter output)
	{
		Text text = obj.GetComponent<Text>();
		Image image = obj.GetComponent<Image>();
		Animator animator = obj.GetComponent<Animator>();
		if (text != null)
			output.WriteLine(path + ": \"" + text.text + "\"" + (text.color.r == 1 && text.color.g == 1 && text.color.b == 1 ? " (white)" : ""));
		if (image != null)
		{
			// The override sprite is reported in place of the set sprite whenever there is one.
			Sprite sprite = image.overrideSprite ?? image.sprite;
			output.WriteLine(path + ": sprite " + (sprite == null ? "none" : sprite.name));
		}
		if (animator != null)
			output.WriteLine(path + ": state " + (animator.state ?? "none"));
		// An inactive child is skipped together with its whole subtree. The path grows by name, as
		// in Canvas/UItop/textTotalHeartCount.
		foreach (Transform child in obj.transform.Children)
			if (child.gameObject.activeSelf)
				Show(child.gameObject, path + "/" + child.gameObject.name, output);
	}
}
