// The start: does the engine's part and no more. It builds the game (Scenes), loads SceneTop, runs
// frames, and reads one command a line from standard input:
//   click NAME | key KEYCODE | wait SECONDS | show | page URL | pause | resume | quit
// Options: --width N --height N --dpi N --seed N --save DIR --ads URL --webview URL --video RESULT
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		GameSettings settings = new GameSettings();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			string value = args[i + 1];
			switch (args[i])
			{
				case "--width": settings.Width = int.Parse(value); break;
				case "--height": settings.Height = int.Parse(value); break;
				case "--dpi": settings.Dpi = float.Parse(value, CultureInfo.InvariantCulture); break;
				case "--seed": settings.Seed = int.Parse(value); break;
				case "--save": settings.SaveFolder = System.IO.Path.GetFullPath(value); break;
				case "--ads": settings.AdsURL = value.EndsWith("/") ? value : value + "/"; break;
				case "--webview": settings.WebViewURL = value; break;
				case "--video": UnityEngine.Advertisements.Advertisement.Result = (UnityEngine.Advertisements.ShowResult)Enum.Parse(typeof(UnityEngine.Advertisements.ShowResult), value, true); break;
				default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		Scenes.Start(settings);
		Engine.Run(1f);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string argument = words.Length > 1 ? words[1].Trim() : "";
			Console.WriteLine("> " + line.Trim());
			switch (words[0])
			{
				case "": break;
				case "click":
					GameObject target = Engine.Find(argument);
					if (target == null) Console.WriteLine("no active object named " + argument);
					else Scenes.Tap(target);
					Engine.Step();
					break;
				case "key":
					Engine.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), argument, true));
					Engine.Step();
					break;
				case "wait": Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture)); break;
				case "show": Show(); break;
				case "page":
					UniWebView webView = UnityEngine.Object.FindObjectOfType<UniWebView>();
					if (webView == null) Console.WriteLine("no web view");
					else webView.gameObject.SendMessage("ReceivedMessage", argument);
					Engine.Step();
					break;
				case "pause": Engine.Pause(true); Engine.Step(); break;
				case "resume": Engine.Pause(false); Engine.Step(); break;
				case "quit": Engine.Quit(); return 0;
				default: Console.WriteLine("commands: click NAME, key KEYCODE, wait SECONDS, show, page URL, pause, resume, quit"); break;
			}
		}
		Engine.Quit();
		return 0;
	}

	/// <summary>The scene's objects: names, active flags, label texts, sprite names, slider values, characters.</summary>
	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject go in Engine.SceneRoots()) Show(go.transform, "  ");
	}

	static void Show(Transform t, string indent)
	{
		GameObject go = t.gameObject;
		string line = indent + go.name + (go.activeSelf ? "" : " (off)");
		UILabel label = go.GetComponent<UILabel>();
		if (label != null) line += " text=\"" + label.text.Replace("\n", "\\n") + "\"";
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null && sprite.spriteName != "") line += " sprite=" + sprite.spriteName;
		UISlider slider = go.GetComponent<UISlider>();
		if (slider != null) line += " slider=" + slider.value.ToString("0.00", CultureInfo.InvariantCulture);
		tk2d_SpriteManager sprites = go.GetComponent<tk2d_SpriteManager>();
		if (sprites != null) line += " color=" + sprites.Color32RGBA.r + " layer=" + sprites.LayerIndex;
		Animation_Chara chara = go.GetComponent<Animation_Chara>();
		if (chara != null) line += " face=" + chara.iFaceNo;
		if (t.localPosition.x != 0 || t.localPosition.y != 0) line += " at " + t.localPosition;
		if (t.localScale.x != 1) line += " scale=" + t.localScale.x.ToString("0.0#", CultureInfo.InvariantCulture);
		Console.WriteLine(line);
		if (!go.activeSelf) return;
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
	}
}
