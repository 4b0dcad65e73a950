using UnityEngine;

public class emeny : MonoBehaviour {
	Animator ani;
	public float lastX;
	public bool checkL = false;
	public bool checkR = false;
	// Use this for initialization
	void Start () {
		ani = GetComponent<Animator>();
		// Starting x is the baseline, so no flip happens on the first frame.
		lastX = transform.position.x;
	}
	
	// Update is called once per frame
	void Update () {
		//kiem tra x < lastX
		if(gameObject.transform.position.x < lastX)
		{
			checkL = true;
			lastX = transform.position.x;
		}
		//kiem tra x > lastX
		if(gameObject.transform.position.x > lastX)
		{
			checkR = true;
			lastX = transform.position.x;
		}
		// flip enemy khi di chuyển
		if(checkL == true)
		{
			// Facing is set only through the sign of x scale; the 0.405431 magnitude must match
			// the prefab's size.
			gameObject.transform.localScale  = new Vector3 (-0.405431f, 0.405431f, 0f);
			checkL = false;
		}
		if(checkR == true)
		{
			gameObject.transform.localScale  = new Vector3 (0.405431f, 0.405431f, 0f);
			checkR = false;
		}
	}
	// kiểm tra collider
	void OnTriggerEnter2D (Collider2D col) {
		//set animation khi leo thang
		if(col.gameObject.tag =="cauthang")
		{
			
			// Ladder and bar states are exclusive, and running is cleared so climbing plays
			// instead.
			ani.SetBool("treo", true);
			ani.SetBool("leo", false);
			ani.SetBool("running", false);
			
			
		}
		// set ani khi leo thanh ngang
		if(col.gameObject.tag =="thanhngang")
		{
			ani.SetBool("treo", false);
			ani.SetBool("leo", true);
			ani.SetBool("running", false);
		}
		
	}
	//set ani sau khi leo thang
	void OnTriggerExit2D (Collider2D col) {
		// set animation khi leo thang
		if(col.gameObject.tag =="cauthang")
		{
			// Leaving only clears its own flag; running is not turned back on here.
			ani.SetBool("treo", false);
		}
		// set ani khi leo thanh ngang
		if(col.gameObject.tag =="thanhngang")
		{
			ani.SetBool("leo", false);
		}
	}
}
