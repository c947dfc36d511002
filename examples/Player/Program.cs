/*
 * Plays the Unity player's part on the engine stand-in: registers the scenes, loads scene 0, runs
 * a frame, then takes typed commands (see the README) until the input ends or the game quits.
 * PROMO_URL points the cross promo at its list; by default, the promo stand-in on this machine.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Scenes.Register(Environment.GetEnvironmentVariable("PROMO_URL") ?? "http://127.0.0.1:8000/promolist.xml");
int printed = 0;
Host.Load(0);
Host.Frame();
PrintLog();

string line;
while(!Host.QuitAsked && (line = Console.ReadLine()) != null)
{
	var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try
	{
		switch(a.FirstOrDefault())
		{
		case "frames":
			Frames(int.Parse(a[1]));
			break;
		case "wait":
			for(float t = Number(a[1]); t > 0; t -= Host.Step)
				Host.Frame();
			break;
		case "click":
			if(a.Length == 3 && float.TryParse(a[1], CultureInfo.InvariantCulture, out var x))
				Host.Click(x, Number(a[2]));
			else
				Host.Click(line.Trim().Substring(5).Trim().Replace("\\n", "\n"));
			Frames(2);
			break;
		case "touch":
			Host.Touch(Number(a[1]), Number(a[2]), a.Length > 3 ? int.Parse(a[3]) : 1);
			break;
		case "release":
			Host.Release();
			break;
		case "key":
			Host.Press(Enum.Parse<KeyCode>(a[1]));
			Frames(2);
			break;
		case "focus":
			Host.Focus(bool.Parse(a[1]));
			break;
		case "send":
			object value = a.Length < 4 ? null : int.TryParse(a[3], out var n) ? n : float.TryParse(a[3], CultureInfo.InvariantCulture, out var f) ? f : a[3];
			GameObject.Find(a[1]).SendMessage(a[2], value);
			break;
		case "show":
			Console.WriteLine("scene " + Application.loadedLevel + " \"" + Host.SceneName + "\"");
			Drawn last = null;
			foreach(var d in Host.Drawn)
			{
				// An outline's four labels show as one line.
				if(last == null || d.Kind != last.Kind || d.Text != last.Text)
					Console.WriteLine($"  {d.Kind} \"{d.Text?.Replace("\n", "\\n")}\" at {d.Rect.x},{d.Rect.y} {d.Rect.width}x{d.Rect.height}" + (d.Enabled ? "" : " (disabled)"));
				last = d;
			}
			break;
		case null:
			break;
		default:
			Console.WriteLine("commands: frames N, wait S, click TEXT, click X Y, touch X Y [TAPS], release, key NAME, focus true|false, send OBJECT METHOD [VALUE], show");
			break;
		}
	}
	catch(Exception e)
	{
		Console.WriteLine(e.Message);
	}
	PrintLog();
}

// Prints the log's new lines, a run of the same line as one.
void PrintLog()
{
	for(; printed < Host.Log.Count; printed++)
	{
		int repeats = 1;
		while(printed + 1 < Host.Log.Count && Host.Log[printed + 1] == Host.Log[printed])
		{
			printed++;
			repeats++;
		}
		Console.WriteLine(Host.Log[printed] + (repeats > 1 ? " (x" + repeats + ")" : ""));
	}
}

// The frame that takes a click or key, then the one that draws what it led to.
static void Frames(int count)
{
	for(int i = 0; i < count; i++)
		Host.Frame();
}

static float Number(string s)
{
	return float.Parse(s, CultureInfo.InvariantCulture);
}
