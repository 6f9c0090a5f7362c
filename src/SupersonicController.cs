/*
 * Connects the offerwall SDK to the player's coin balance. It turns on client-side callbacks in
 * Start, subscribes its two handlers while enabled and removes them when disabled, and forwards
 * app pause and resume. Credited offers are added to the stored coin count. Closing the offerwall
 * asks the SDK for the current credits.
 */
using UnityEngine;
using System.Collections.Generic;

public class SupersonicController : MonoBehaviour
{
		// Use this for initialization
		void Start ()
		{	
				SupersonicConfig.Instance.setClientSideCallbacks(true);
		}

		/// <summary>
		/// Paired with OnDisable so handlers never stack up after a re-enable or fire on a disabled
		/// component.
		/// </summary>
		void OnEnable() {
				SupersonicEvents.onOfferwallAdCreditedEvent += OfferwallAdCreditedEvent;
				SupersonicEvents.onOfferwallClosedEvent += HandleonOfferwallClosedEvent;
		}
		
		void OnDisable() {
				SupersonicEvents.onOfferwallAdCreditedEvent -= OfferwallAdCreditedEvent;
				SupersonicEvents.onOfferwallClosedEvent -= HandleonOfferwallClosedEvent;		
		}

		void OnApplicationPause (bool isPaused)
		{
				if (isPaused) {
						// Page 41, mandatory callback for Unity SDK.
						Supersonic.Agent.onPause ();
				} else {
						// Page 41, mandatory callback for Unity SDK.
						Supersonic.Agent.onResume ();
				}
		}

		/************ Offerwall Delegate methods ************/
		void OfferwallAdCreditedEvent (Dictionary<string, object> dict)
		{
				Debug.Log ("## OfferwallAdCreditedEvent 2");
				Debug.Log ("Got OfferwallAdCreditedEvent, current credits = " + dict ["credits"] + 
            " totalCredits = " + dict ["totalCredits"]);

				// The credit value arrives as an object; converting it to a string lets
				// Int32.Parse read it. With 10 coins stored and 25 credits, 35 is saved before the
				// coin display is refreshed.
				string credits = "" + dict["credits"];
				int add_coins = System.Int32.Parse(credits);

				int coins = PlayerPrefs.GetInt ("coins_count");
				coins += add_coins;
				PlayerPrefs.SetInt ("coins_count", coins);

				GamePlayMgr.Instance.RefreshCoins ();
		}
		void HandleonOfferwallClosedEvent ()
		{
				Debug.Log ("HandleOnOfferwallClosed");
				// Closing the offerwall triggers a request for the credit balance.
				Supersonic.Agent.getOfferwallCredits ();
		}
}
