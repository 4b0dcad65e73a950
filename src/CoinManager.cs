using UnityEngine;

public class CoinManager : MonoBehaviour {

	// số coins còn lại trong level
	public static int dem;

	// Use this for initialization
	void Start () {
		dem = GameObject.FindGameObjectsWithTag("Coins").Length;
	}
}
