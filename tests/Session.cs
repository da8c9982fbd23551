using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game as a fresh process would start it: the host builds the scene, saved keys
/// go to a temporary file, and every printed line is kept.
/// </summary>
public sealed class Session : IDisposable
{
	public readonly List<string> Lines = new List<string>();
	readonly string prefs = Path.GetTempFileName();

	public Session(string scene, params string[] savedKeys)
	{
		Player.Reset();
		Player.Errors.Clear();
		Player.Output = Lines.Add;
		PlayerPrefs.FilePath = prefs;
		for (int i = 0; i + 1 < savedKeys.Length; i += 2) PlayerPrefs.SetString(savedKeys[i], savedKeys[i + 1]);
		PlayerPrefs.Save();
		Host.Start(scene);
	}

	/// <summary>Runs host commands; returns the lines they printed.</summary>
	public List<string> Run(params string[] commands)
	{
		int from = Lines.Count;
		foreach (string command in commands) Host.Run(command);
		return Lines.Skip(from).ToList();
	}

	public List<string> Look(string name) { return Run("look " + name); }

	public static GameObject Find(string name) { return Player.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy); }
	public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
	public int Count(string line) { return Lines.Count(l => l == line); }

	/// <summary>The statics that a new process would start with.</summary>
	public void Dispose()
	{
		Player.Reset();
		LevelMap.lastLevelPlayedS = LevelMap.lastLevelPlayedL = -1;
		GameManager.sector = GameManager.levelToLoad = 0;
		SetLevelsDifficultyHelper.count = 0;
		SetLevelsDifficultyHelper.list.Clear();
		Billing.BillingStore.AnswerPaidForTest(false);
		Player.Output = Console.WriteLine;
		File.Delete(prefs);
		Assert.Empty(Player.Errors);
	}
}
