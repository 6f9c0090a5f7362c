// Stand-in for the Supersonic offer wall SDK: the wall is available unless a test's own call says
// otherwise; showing it prints that it opened and, as the player closes it at once, raises
// onOfferwallClosedEvent. It never grants credits: only a caller's own raise of
// onOfferwallAdCreditedEvent does.
using System;
using System.Collections.Generic;

public class Supersonic
{
	public static readonly Supersonic Agent = new Supersonic();

	public bool OfferwallAvailable = true;

	public bool isOfferwallAvailable() { return OfferwallAvailable; }

	public void showOfferwall()
	{
		Console.WriteLine("[offerwall] opened");
		Console.WriteLine("[offerwall] closed");
		if (SupersonicEvents.onOfferwallClosedEvent != null)
			SupersonicEvents.onOfferwallClosedEvent();
	}

	/// <summary>Asks for credits earned on the wall; none are ever earned here.</summary>
	public void getOfferwallCredits() { }

	public void onPause() { Console.WriteLine("[offerwall] pause"); }

	public void onResume() { Console.WriteLine("[offerwall] resume"); }
}

public class SupersonicConfig
{
	public static readonly SupersonicConfig Instance = new SupersonicConfig();

	public bool ClientSideCallbacks;

	public void setClientSideCallbacks(bool status) { ClientSideCallbacks = status; }
}

public static class SupersonicEvents
{
	public static Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;
	public static Action onOfferwallClosedEvent;
}
