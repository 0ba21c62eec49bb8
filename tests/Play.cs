// Drives the game as a user does, through the same scenes as example/: clicks, waits, keys.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static GameSettings Settings;

	/// <summary>A new start of the game (a new process, as far as the game can tell), with an empty or given save.</summary>
	public static void Start(Dictionary<string, string> saved = null, GameSettings settings = null, bool keepSave = false)
	{
		ResetStatics();
		if (settings == null) settings = new GameSettings();
		if (keepSave && Settings != null) settings.SaveFolder = Settings.SaveFolder;
		else settings.SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Settings = settings;
		Engine.Echo = false;
		Engine.Reset();
		if (saved != null)
		{
			Application.persistentDataPath = Path.Combine(settings.SaveFolder, "save");
			foreach (KeyValuePair<string, string> pair in saved) PlayerPrefs.SetString(pair.Key, pair.Value);
			PlayerPrefs.Save();
		}
		Scenes.Start(settings);
		Wait(1f);
	}

	static Dictionary<FieldInfo, object> s_Statics;

	/// <summary>Statics start over as in a new process: each gets back the value it had before the first start.</summary>
	static void ResetStatics()
	{
		if (s_Statics == null)
		{
			s_Statics = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(GameManager).Assembly.GetTypes())
			{
				if (t.Namespace == "UnityEngine" || t.ContainsGenericParameters || t.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) s_Statics[f] = f.GetValue(null);
			}
		}
		foreach (KeyValuePair<FieldInfo, object> pair in s_Statics) pair.Key.SetValue(null, pair.Value);
	}

	public static void Wait(float seconds)
	{
		Engine.Run(seconds);
		NoScriptErrors();
	}

	/// <summary>The engine logs a script's exception and goes on; a test does not.</summary>
	static void NoScriptErrors()
	{
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("ERROR: ") && l.Contains("Exception"));
	}

	public static void Click(string name)
	{
		GameObject go = Engine.Find(name);
		Assert.True(go != null, "no active object " + name);
		Scenes.Tap(go);
		Engine.Step();
		NoScriptErrors();
	}

	public static void Key(KeyCode key)
	{
		Engine.HoldKey(key);
		Engine.Step();
	}

	public static GameObject Obj(string name) { return Engine.Find(name); }
	public static T Get<T>(string name) where T : Component { return Engine.Find(name).GetComponent<T>(); }
	public static string Text(string name) { return Get<UILabel>(name).text; }
	public static string SpriteName(string name) { return Get<UISprite>(name).spriteName; }
	public static bool Active(string name) { return Engine.LiveObjects().Any(go => go.name == name && go.activeInHierarchy); }
	public static string Scene { get { return Application.loadedLevelName; } }

	/// <summary>Lines the game printed since the mark, and a mark for later.</summary>
	public static int Mark { get { return Engine.Log.Count; } }
	public static List<string> Since(int mark) { return Engine.Log.Skip(mark).ToList(); }
	public static int Count(string prefix, int mark = 0) { return Since(mark).Count(l => l.StartsWith(prefix)); }

	/// <summary>Title → character select with the given character, through the OK and the taps, to the first question.</summary>
	public static void ToFirstQuestion(int chara)
	{
		Click("StartButton");
		Wait(1.5f);
		if (chara != 1) Click("CharaButton" + chara);
		Click("OKButton");
		while (Scene == "SceneGamePlay" && !Active("AnswerPanel"))
		{
			Click("TapButton");
			Wait(0.6f);
		}
		Wait(0.6f);
	}

	/// <summary>Answers every question with the given answer (0-3) and waits for the ending page.</summary>
	public static void PlayRound(int chara, int answer)
	{
		ToFirstQuestion(chara);
		while (Active("AnswerPanel")) Click("Answer" + "ABCD"[answer]);
		Wait(2.5f);
	}

	/// <summary>Taps the message box until the scene changes.</summary>
	public static void TapThrough()
	{
		string scene = Scene;
		for (int i = 0; i < 20 && Scene == scene; i++)
		{
			if (Active("TapButton")) Click("TapButton");
			Wait(0.3f);
		}
		Wait(1f);
	}
}
