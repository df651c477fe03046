using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays typed commands through the host example, as a player would.</summary>
static class Session
{
	public static readonly string[] Stage1 = { "pref ParkingPlace 1", "pref unlockLevel 1", "load Loading", "run 0.2" };
	public static readonly string[] Collect = { "enter Car0 Particle System 1", "run 0.1", "enter Car0 Particle System 1", "run 0.1", "enter Car0 Particle System 1", "run 0.1" };
	public static readonly string[] OnBay1 = { "move Car0 -36 -2.4 -25", "run 4.5" };

	/// <summary>From a fresh start with Splash loaded; returns what was printed.</summary>
	public static string Play(params string[][] parts)
	{
		Engine.Reset();
		Scenes.Register();
		Engine.Load("Splash");
		return Then(parts);
	}

	public static string Then(params string[][] parts)
	{
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			foreach (string[] part in parts)
				foreach (string line in part)
					Program.Run(line);
		}
		finally { Console.SetOut(old); }
		return output.ToString();
	}

	public static string[] Do(params string[] lines) { return lines; }

	public static T On<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
