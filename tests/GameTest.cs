using System;
using System.Globalization;
using System.IO;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program as the start does, from empty PlayerPrefs, against a ranking server
/// stand-in on a free loopback port, and drives it with the start's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected RankServer.RankServer server;
	protected string url;

	protected GameTest() : this("en-US")
	{
	}

	protected GameTest(string culture)
	{
		CultureInfo.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(culture);
		PlayerPrefs.DeleteAll();
		Application.offline = false;
		server = new RankServer.RankServer(Path.Combine(AppContext.BaseDirectory, "Resources", "contentsStringsEnglish.xml"));
		url = server.Start(0);
		Scenes.serverURL = url;
		Program.Begin();
	}

	public void Dispose()
	{
		server.Stop();
	}

	/// <summary>
	/// Starts the program again against a server stand-in that knows the given content instead.
	/// </summary>
	protected void ServeInstead(string contents)
	{
		server.Stop();
		string path = Path.Combine(Path.GetTempPath(), "contents" + Guid.NewGuid().ToString("N") + ".xml");
		File.WriteAllText(path, contents);
		server = new RankServer.RankServer(path);
		url = server.Start(0);
		Scenes.serverURL = url;
		Program.Begin();
	}

	/// <summary>
	/// Runs the start's commands; gives what they printed, OpenURL lines included.
	/// </summary>
	protected static string Do(params string[] lines)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			foreach (string line in lines)
				Program.Command(line, output);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected static string Scene { get { return Application.loadedLevelName; } }

	protected static string TextOf(string path)
	{
		return GameObject.Find(path).GetComponent<Text>().text;
	}

	protected static string SpriteOf(string path)
	{
		Image image = GameObject.Find(path).GetComponent<Image>();
		Sprite sprite = image.overrideSprite ?? image.sprite;
		return sprite == null ? null : sprite.name;
	}

	protected static bool Active(string path)
	{
		GameObject obj = GameObject.Find(path);
		return obj != null && obj.activeInHierarchy;
	}

	protected static variables Variables
	{
		get { return GameObject.FindWithTag("variables").GetComponent<variables>(); }
	}

	protected static T Script<T>()
	{
		return GameObject.Find("mainController").GetComponent<T>();
	}

	/// <summary>
	/// Another user's hearts, sent straight to the server.
	/// </summary>
	protected void Hearts(string user, string pics, string hearts)
	{
		new HttpClient().GetStringAsync(url + "putrecords.php?user=" + user + "&count=" + pics.Split(',').Length + "&pic=" + pics + "&heart=" + hearts).Wait();
	}
}
