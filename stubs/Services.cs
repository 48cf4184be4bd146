// Stand-ins for the outside services the game calls, not their SDKs: the Chartboost ad network
// (namespace ChartboostSDK), GoogleAnalytics, NativeShare and the billing store. Each prints what
// it is asked; answers come on a later frame.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public sealed class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default"), MainMenu = new CBLocation("MainMenu"), GameOver = new CBLocation("GameOver");
		readonly string name;

		CBLocation(string name) { this.name = name; }

		public override string ToString() => name;
	}

	public static class Chartboost
	{
		// Setting of the stand-in: false means the network has no rewarded video.
		public static bool videoAvailable = true;

		public static event Action<CBLocation> didCompleteRewardedVideo;

		public static bool hasMoreApps(CBLocation location) => true;
		public static void showMoreApps(CBLocation location) => Say("more apps", location);
		public static void showInterstitial(CBLocation location) => Say("interstitial", location);
		public static void showBanner(CBLocation location) => Say("banner", location);
		public static void hideBanner() => Say("banner hidden", CBLocation.Default);
		public static bool hasRewardedVideo(CBLocation location) => videoAvailable;

		// The video is reported watched to the end on a later frame.
		public static void showRewardedVideo(CBLocation location)
		{
			Say("rewarded video", location);
			Host.Later(() =>
			{
				Say("rewarded video watched", location);
				didCompleteRewardedVideo?.Invoke(location);
			});
		}

		static void Say(string what, CBLocation location) => Console.WriteLine("Chartboost: " + what + " at " + location);
	}
}

public static class GoogleAnalytics
{
	public static void LogScreenView(string title) => Console.WriteLine("analytics: screen " + title);
	public static void LogEvent(string category, string action, string label, long value) => Console.WriteLine("analytics: " + category + " / " + action + " / " + label);
}

public class NativeShare
{
	public static readonly NativeShare Instance = new NativeShare();

	public void ShareScreenshotWithText(string text) => Console.WriteLine("share: " + text);
}

/// <summary>
/// The billing store. It answers not paid and restores nothing, unless a test sets paid.
/// </summary>
public static class BillingStore
{
	public static bool paid;

	public static void Purchase(string productId, Action<bool> onResult) => Answer("purchase " + productId, onResult);
	public static void Restore(string productId, Action<bool> onResult) => Answer("restore " + productId, onResult);

	static void Answer(string what, Action<bool> onResult)
	{
		Console.WriteLine("store: " + what);
		Host.Later(() =>
		{
			Console.WriteLine("store: " + what + (paid ? ": paid" : ": not paid"));
			onResult(paid);
		});
	}
}
