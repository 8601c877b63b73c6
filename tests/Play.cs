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
		ZenvirixAndroidInApps.PRICE_REMOVEADS = "$ 1.99";
		ZenvirixAndroidInApps.PRICE_UNLOCKALL = "$ 2.99";
		ZenvirixAndroidInApps.PRICE_SPECIAL = "$ 3.99";
		ZenvirixCMS.START_INTERSTITIAL_ID = 4;
		ZenvirixCMS.bannerVisible = false;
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

	// What `show` prints of an object, without the command's echo.
	public string Show(string name)
	{
		string printed = Run("show " + name);
		return printed.Substring(printed.IndexOf('\n') + 1);
	}

	// The store's answer to a purchase, or its owned in-apps with their prices: a test's own call, never the example's.
	public string Bought(string message, string method = "InAppBought")
	{
		return Capture(() =>
		{
			GameObject.Find("ZenvirixAndroidInApps").SendMessage(method, message);
			Engine.Flush();
		});
	}

	// The item buttons of the open list.
	public static Transform Items() { return GameObject.Find("Content").transform; }

	public static bool Locked(int item) { return Items().GetChild(item).GetComponent<ItemController>().lockIcon.activeSelf; }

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
