// Stand-in for MyAdvertisement, the ad service: no ad is ever ready and none is shown.
using UnityEngine;

public static class MyAdvertisement {
	public static bool isAd() => false;
	public static void ShowFullNormal() { }
	public static void ExitGame() => Application.Quit();
}
