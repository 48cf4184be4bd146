using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the game with its own PlayerPrefs file, driven by the start's typed commands.
/// </summary>
public sealed class Play
{
	public const string ToStoryBoard = "tap OnClickPlay|wait 1";
	public const string ToRescue = ToStoryBoard + "|tap NextButtonClick";
	public const string ToNext2 = ToRescue + "|tap FirstAidBox|wait 1.1|drop Towel Forehead|wait 0.1|drop OxygenMask Mouth|wait 7.2";
	public const string ToVitalsDone = ToNext2 + "|tap OnNextButtonClicked|wait 2.1|drop Vitals Heart|wait 5.2";

	public readonly string prefs;
	readonly StringWriter output = new StringWriter();

	public Play(string prefsFile = null)
	{
		prefs = prefsFile ?? Path.GetTempFileName();
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		Console.SetOut(output);
		Commands.Start();
	}

	public string Said => output.ToString();
	public string Top => Commands.Top().name;

	// Runs commands split by '|' and returns what they printed; a script's exception fails the test.
	public string Run(string commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string c in commands.Split('|'))
			Commands.Run(c);
		string said = Said.Substring(from);
		Assert.DoesNotContain("Exception", said);
		return said;
	}

	public static bool Shown(string name) => Host.Active().Any(g => g.name == name);
	public static T Get<T>(string name) => Commands.Find(name).GetComponent<T>();
	public static bool Draggable(string tool) => Get<UIDragObject>(tool).enabled;
}
