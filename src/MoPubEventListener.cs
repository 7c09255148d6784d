/*
 * Subscribes four handlers to the static MoPubManager ad events while the component is enabled and
 * removes the same handlers when it is disabled. This stops the static events from calling a
 * disabled or destroyed component.
 */
using UnityEngine;

public class MoPubEventListener : MonoBehaviour
{
	void OnEnable()
	{
		MoPubManager.adViewDidFailToLoadAdEvent += adViewDidFailToLoadAdEvent;
		MoPubManager.adViewDidLoadAdEvent += adViewDidLoadAdEvent;
		MoPubManager.interstitialDidLoadAdEvent += interstitialDidLoadAdEvent;
		MoPubManager.interstitialDidFailToLoadAdEvent += interstitialDidFailToLoadAdEvent;
	}

	void OnDisable()
	{
		MoPubManager.adViewDidFailToLoadAdEvent -= adViewDidFailToLoadAdEvent;
		MoPubManager.adViewDidLoadAdEvent -= adViewDidLoadAdEvent;
		MoPubManager.interstitialDidLoadAdEvent -= interstitialDidLoadAdEvent;
		MoPubManager.interstitialDidFailToLoadAdEvent -= interstitialDidFailToLoadAdEvent;
	}

	void adViewDidFailToLoadAdEvent()
	{
	}

	void adViewDidLoadAdEvent()
	{
	}

	void interstitialDidLoadAdEvent()
	{
	}

	void interstitialDidFailToLoadAdEvent()
	{
	}
}
