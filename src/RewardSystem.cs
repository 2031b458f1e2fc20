/*
 * Polls AdmobReward every frame until an ad reports loaded. checkAdStatus plays the rewarded video
 * only if one is loaded when it is called.
 */
using UnityEngine;
using System.Collections;

public class RewardSystem : MonoBehaviour {
	
	private AdmobReward AdmobComponent;

	private bool isAdReady;
	
	void Start () {
		AdmobComponent = GetComponent<AdmobReward> ();
		isAdReady = false;
		StartCoroutine (checkAvailability());
	}

	IEnumerator checkAvailability()
	{
		while (isAdReady == false) 
		{
			if (AdmobComponent.isLoaded ()) {
				isAdReady = true;
			} 
			else 
			{
				isAdReady = false;
			}

			yield return null;
		}

		yield return null;
	}

	public void checkAdStatus()
	{
		if (AdmobComponent.isLoaded ()) { 
			AdmobComponent.WatchVideo ();
		}
	}

}
