// A new game started as the example starts it; commands are run as a user types them, and what they print is returned.
using System;
using System.IO;
using AudienceNetwork;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
	public Play(params string[] commands)
	{
		ZenvirixAndroidInApps.STATUS_REMOVEADS = ZenvirixAndroidInApps.STATUS_UNLOCKALL = ZenvirixAndroidInApps.STATUS_SPECIAL = false;
		ZenvirixAndroidInApps.canBuyInApp = false;
		ZenvirixCMS.START_INTERSTITIAL_ID = 4;
		FakeLoading.showFakeLoading = false;
		NativeAd.Fill = null;
		Engine.Reset();
		Output = Capture(() => Commands.Start());
		Run(commands);
	}

	// All that the game printed since it started.
	public string Output = "";

	public string Run(params string[] commands)
	{
		string printed = Capture(() =>
		{
			foreach (string command in commands)
				Commands.Run(command);
		});
		Output += printed;
		return printed;
	}

	// What `show` prints of an object.
	public string Show(string name) { return Run("show " + name); }

	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	static string Capture(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
