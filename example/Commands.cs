// The start's typed commands, one a line (see README). They do Unity's part: time passing, taps,
// presses and drags. After each it says which panel is on top, when that changed.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Commands
{
	static string lastTop;

	/// <summary>Starts afresh: builds the scene, runs its first frames and says the top panel.</summary>
	public static void Start()
	{
		lastTop = null;
		Scene.Build();
		ReportTop();
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words.FirstOrDefault())
			{
				case null:
					return;
				case "wait":
					Host.Step(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "tap":
					Tap(words[1], words.ElementAtOrDefault(2));
					break;
				case "press":
					Press(Find(words[1]));
					break;
				case "drop":
					Drop(Find(words[1]), Find(words[2]));
					break;
				case "look":
					Look(Top().transform, "  ");
					break;
				case "novideo":
					ChartboostSDK.Chartboost.videoAvailable = false;
					break;
				default:
					Console.WriteLine("commands: wait S | tap [Object.]Method [arg] | press Object | drop Object Target | look | novideo");
					return;
			}
			if (words[0] != "wait")
				Host.Frame();
		}
		catch (Exception e)
		{
			Console.WriteLine("Exception in command '" + line + "': " + e.Message);
		}
		ReportTop();
	}

	public static GameObject Top()
	{
		Transform panels = GameNavigationController.Instance.transform;
		return panels.GetChild(panels.childCount - 1).gameObject;
	}

	static void ReportTop()
	{
		string top = Top().name;
		if (top != lastTop)
			Console.WriteLine("top: " + top);
		lastTop = top;
	}

	// The active object of that name: on the top panel first, then anywhere.
	public static GameObject Find(string name) => Under(Top().transform, name) ?? Host.Active().First(g => g.name == name);

	static GameObject Under(Transform parent, string name)
	{
		foreach (Transform t in parent)
		{
			GameObject found = !t.gameObject.activeInHierarchy ? null : t.gameObject.name == name ? t.gameObject : Under(t, name);
			if (found != null)
				return found;
		}
		return null;
	}

	// A button calls Method on the top panel, or on a component of the named object.
	static void Tap(string target, string arg)
	{
		GameObject go = Top();
		string method = target;
		int dot = target.IndexOf('.');
		if (dot > 0)
		{
			go = Find(target.Substring(0, dot));
			method = target.Substring(dot + 1);
		}
		MethodInfo m = go.GetComponents<MonoBehaviour>()
			.Select(c => c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			.First(x => x != null);
		object value = null;
		if (arg != null && m.GetParameters().Length == 1)
		{
			Type type = m.GetParameters()[0].ParameterType;
			value = type == typeof(GameObject) ? Find(arg) : type.IsEnum ? Enum.Parse(type, arg) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
		}
		go.SendMessage(method, value);
	}

	// NGUI's press and release; they reach only an object whose collider is on.
	static void Press(GameObject tool)
	{
		if (!tool.GetComponent<Collider>().enabled)
		{
			Console.WriteLine(tool.name + " takes no press now");
			return;
		}
		tool.SendMessage("OnPress", true);
		tool.SendMessage("OnPress", false);
	}

	// Press, drag onto the target, the trigger contact physics would report, release.
	static void Drop(GameObject tool, GameObject target)
	{
		if (!tool.GetComponent<Collider>().enabled || !tool.GetComponent<UIDragObject>().enabled)
		{
			Console.WriteLine(tool.name + " can't be dragged now");
			return;
		}
		tool.SendMessage("OnPress", true);
		tool.transform.position = target.transform.position;
		Collider contact = target.GetComponent<Collider>();
		if (contact.enabled)
			tool.BroadcastMessage("OnTriggerEnter", contact);
		tool.SendMessage("OnPress", false);
	}

	static void Look(Transform parent, string indent)
	{
		foreach (Transform t in parent)
		{
			GameObject g = t.gameObject;
			if (!g.activeSelf)
				continue;
			UILabel label = g.GetComponent<UILabel>();
			UITexture texture = g.GetComponent<UITexture>();
			Collider collider = g.GetComponent<Collider>();
			UIButton button = g.GetComponent<UIButton>();
			string seen = indent + g.name;
			if (label)
				seen += " \"" + label.text + "\"";
			if (texture)
				seen += " " + (texture.mainTexture ? texture.mainTexture.name + " " : "") + texture.width + "x" + texture.height;
			if (collider && !collider.enabled)
				seen += " (collider off)";
			if (button && !button.isEnabled)
				seen += " (button off)";
			Console.WriteLine(seen);
			Look(t, indent + "  ");
		}
	}
}
