// Stand-in for the AdLantis ad service, which is not rebuilt: the interstitial is not shown, only
// printed and counted.
using UnityEngine;

public class AdlantisInterstitial : MonoBehaviour
{
}

namespace AdLantis.AdSdk
{
	public class AdlantisInterstitialNative
	{
		public static readonly AdlantisInterstitialNative Instance = new AdlantisInterstitialNative ();

		/// <summary>How many interstitials were shown.</summary>
		public int shownCount;

		public void Show ()
		{
			shownCount++;
			Debug.Log ("AdLantis: interstitial shown");
		}
	}
}
