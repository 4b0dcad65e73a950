using UnityEngine;

public class cauthangset : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//set toa độ cho thang
		GetComponent<EdgeCollider2D>().offset = new Vector2(0.3f, 0);
		GetComponent<EdgeCollider2D>().points = new Vector2[] {
			new Vector2(-0.3f, 0f),
			new Vector2(0.3f, 0f)

		};
	}
}
