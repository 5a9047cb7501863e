// Plain stand-in for the Vungle ad SDK: no ad network is reached. There is no ad before init;
// after init one is cached, and playAd plays it at once (started, viewed, ended).
using System;

public static class Vungle
{
	static bool cached;
	public static event Action onAdStartedEvent;
	public static event Action onAdEndedEvent;
	public static event Action<double, double> onAdViewedEvent;
	public static event Action onCachedAdAvailableEvent;

	public static void init(string androidAppId, string iosAppId)
	{
		cached = true;
		onCachedAdAvailableEvent?.Invoke();
	}

	public static bool isAdvertAvailable() => cached;

	/// <summary>The stand-in ad lasts 15 s and is watched to the end; the next one is cached after it.</summary>
	public static void playAd(bool incentivized, string user)
	{
		if (!cached) return;
		onAdStartedEvent?.Invoke();
		onAdViewedEvent?.Invoke(15, 15);
		onAdEndedEvent?.Invoke();
	}
}
