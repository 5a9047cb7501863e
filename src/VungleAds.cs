/*
 * A lazily created singleton around the Vungle plugin. Construction subscribes handlers to its ad
 * events. InitAds passes both platform IDs, and ShowInterstitial plays an ad only when one is
 * available, reporting whether it did. When an ad ends, the handler shows the game-over panel and
 * dispatches EVENT_CONTINUE.
 */
using UnityEngine;

public class VungleAds
{
	public const string GAME_ID_IOS = "YOUR_VUNGLE_IOS_APP_ID";
	public const string GAME_ID_ANDROID = "YOUR_VUNGLE_ANDROID_APP_ID";
	private static VungleAds _instance;

	private VungleAds()
	{
		InitListener();
	}

	public static VungleAds instance
	{
		get
		{
			if(_instance == null)
			{
				// The instance is created only once, so the event handlers are subscribed a single
				// time rather than on every access.
				_instance =  new VungleAds();
			}
			return _instance;
		}
	}
	
	public void InitAds()
	{
		Vungle.init(GAME_ID_ANDROID, GAME_ID_IOS);
	}

	public bool ShowInterstitial()
	{
		Debug.Log(Vungle.isAdvertAvailable());
		if(Vungle.isAdvertAvailable())
		{
			Debug.Log("Vungle Ads");
			Vungle.playAd(false,string.Empty);
			return true;
		}
		return false;
	}

	private void InitListener()
	{
		Vungle.onAdStartedEvent += onAdStartedEvent;
		Vungle.onAdEndedEvent += onAdEndedEvent;
		Vungle.onAdViewedEvent += onAdViewedEvent;
		Vungle.onCachedAdAvailableEvent += onCachedAdAvailableEvent;
	}

	private void onAdStartedEvent()
	{
		Debug.Log("onAdStartedEvent");
	}

	private void onAdEndedEvent()
	{
		Debug.Log("onAdEndedEvent");
		MonoSingleton<UIManager>.instance.ShowGameOverPanel(false, "- G A M E   O V E R -", "None");
		this.DispatchGlobalEvent("EVENT_CONTINUE");
	}

	private void onAdViewedEvent( double watched, double length )
	{
		Debug.Log( "onAdViewedEvent. watched: " + watched + ", length: " + length );
	}

	private void onCachedAdAvailableEvent()
	{
		Debug.Log("onCachedAdAvailableEvent");
	}
}
