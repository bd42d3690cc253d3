/*
 * Runs the example in-process for tests and captures its console output. Play resets the game's
 * static flags, redirects Console to a new buffer and starts a scene on a fresh temporary data
 * folder, so no saved preferences carry over. Do runs commands and returns only the output added
 * since its last call.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game {
	static StringWriter output;
	static int seen;

	public static string Play(string scene, params string[] commands) {
		output = new StringWriter();
		seen = 0;
		Console.SetOut(output);
		Global.SfxCondition = Global.BgmCondition = true;
		Global.GameStart = Global.Interstitial = 0;
		Global.Starting = false;
		Program.Start(scene, Directory.CreateTempSubdirectory().FullName);
		return Do(commands);
	}

	public static string Round(params string[] commands) {
		return Play("MainMenu", new[] { "tap Play", "wait 5.8" }.Concat(commands).ToArray());
	}

	public static string Do(params string[] commands) {
		foreach (string command in commands) {
			Program.Command(command);
		}
		string text = output.ToString().Substring(seen);
		seen += text.Length;
		return text;
	}

	public static string Text(string name) {
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	public static int Count(string text, string part) {
		return text.Split(part).Length - 1;
	}
}
