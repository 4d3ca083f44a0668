using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game through the player as a user does, each test in a save folder of its own.</summary>
public static class Play
{
	public static string SaveDir;

	/// <summary>A fresh install: an empty save folder, started at the title.</summary>
	public static void Fresh()
	{
		// Each fresh start gets a new folder, so no save from an earlier test can be found.
		SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveDir);
		Start();
	}

	static Dictionary<FieldInfo, object> s_Statics = new Dictionary<FieldInfo, object>();

	/// <summary>Notes the scripts' statics as a new process has them, before any test runs.</summary>
	[ModuleInitializer]
	internal static void NoteStatics()
	{
		foreach (Type t in typeof(GameMain).Assembly.GetTypes())
		{
			// Open generic types have no statics that can be read.
			if (t.ContainsGenericParameters) continue;
			// Static initializers must run first, or the noted values would be defaults rather
			// than what a new process starts with.
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) s_Statics[f] = f.GetValue(null);
		}
	}

	/// <summary>Quits (as the player's quit) and starts the game again on the same save folder.</summary>
	public static void Restart()
	{
		Player.Quit();
		// Checked before Start clears the list, so a throw during quit still fails the test.
		Assert.True(Engine.Exceptions.Count == 0, "a script threw: " + string.Join("\n", Engine.Exceptions));
		Start();
	}

	/// <summary>Starts the game at the title as a new process: the scripts' statics start over.</summary>
	static void Start()
	{
		foreach (KeyValuePair<FieldInfo, object> kv in s_Statics)
			kv.Key.SetValue(null, kv.Value is ICloneable && !(kv.Value is string) ? ((ICloneable)kv.Value).Clone() : kv.Value);
		// A throw in one run must not fail the next.
		Engine.Exceptions.Clear();
		Player.Start();
	}

	/// <summary>Runs the commands; returns what they printed. Fails when a script threw.</summary>
	public static string Do(params string[] commands)
	{
		StringWriter output = new StringWriter();
		// All commands share one writer, so their output is returned joined in order.
		foreach (string c in commands) Player.Command(c, output);
		Assert.True(Engine.Exceptions.Count == 0, "a script threw: " + string.Join("\n", Engine.Exceptions));
		return output.ToString();
	}

	/// <summary>A first start: title, loading, the name typed and confirmed, the town reached.</summary>
	public static void ToTown(string name = "テスト")
	{
		Fresh();
		Do("tap Title", "frames 5", "type NameChangeMessage/NCMInput " + name,
			"click NameChangeMessage/YES ExtraButton.NameChangeButton_YES", "frames 5");
	}
}
