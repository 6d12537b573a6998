// Stand-in for the ad service: it shows no ads, and every request does nothing.
using UnityEngine;

public class AdManager : MonoBehaviour {
	public static AdManager adMg;

	void Awake(){
		adMg = this;
	}

	public void RequestInterstitial(){
	}

	public void RequestBanner(){
	}

	public void AdBannerDestroyLoadHide(){
	}

	public void RequestRectangle(){
	}

	public void AdRectangleDestroyLoadHide(){
	}

	public void InterStitialShow(){
	}
}
