using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlatformBox : MonoBehaviour {
	public bool check = false;
	public GameObject Child;
	private int dem = 0;

	// Use this for initialization
	void Awake () {
		//set toa do collider
		gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.275f);
		gameObject.GetComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.0501f);
		gameObject.GetComponent<BoxCollider2D>().enabled = false;

		// set toa độ collider vơi enemy
		gameObject.GetComponent<EdgeCollider2D>().points = new Vector2[] {
			new Vector2(0.00938701f, 0f),
			new Vector2(0.6009997f, 0f)

		};
		// Edge starts as a trigger so contacts are reported as trigger events.
		gameObject.GetComponent<EdgeCollider2D>().isTrigger = true;
		// tắt animator đi
		gameObject.GetComponent<Animator>().enabled=false;

	}

	void Start()
	{
		//lấy gameunit con
		Child = transform.GetChild(0).gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		// kiểm tra để set thẻ
		if(GetComponent<Animator>().enabled == true && dem < 1)  
		{
			// dem latches so the fall sequence starts once per Animator activation; settime resets
			// it to 0 at the end.
			dem=1;
			StartCoroutine(settime());
			// Tag is "gach" only on the frame the sequence starts; every other frame it is "go".
			tag = "gach";
		}
		else 
			tag = "go";

	}
	// set toả độ collider khi đụng Enemy và tắt đi sau 5 giây
	IEnumerator settime () {
		yield return new WaitForSeconds(0f);
		// Drops the edge to the brick's bottom while it is fallen.
		gameObject.GetComponent<EdgeCollider2D>().points = new Vector2[] {
			new Vector2(-0.298867f, -0.3000315f),
			new Vector2(0.3006155f, -0.3000315f)

		};
		// Fallen for 5 s, then the restore animation runs for 1.367 s before the brick is rebuilt.
		yield return new WaitForSeconds(5f);
		GetComponent<Animator>().Play("undemofalse");
		yield return new WaitForSeconds(1.367f);
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		// set collider gạch lên mặt trên viên gạch bình thường
		gameObject.GetComponent<PolygonCollider2D>().offset = new Vector2(0f, 0.6f);
		// Snaps back to the parent's origin in case the animation moved the brick.
		gameObject.GetComponent<Transform>().localPosition = new Vector3(0,0,0);
		Child.GetComponent<MeshRenderer>().enabled = true;
		GetComponent<Animator>().enabled = false;
		GetComponent<PolygonCollider2D>().isTrigger = false;
		GetComponent<PolygonCollider2D>().enabled = true;
		GetComponent<BoxCollider2D>().enabled = false;
		// set lay ban dau neu chua tai lai thi chay
		gameObject.GetComponent<EdgeCollider2D>().points = new Vector2[] {
			new Vector2(0.00938701f, 0f),
			new Vector2(0.6009997f, 0f)

		};
		GetComponent<EdgeCollider2D>().isTrigger = false;
		dem =0;
	}
	// check enemy nhảy cùng viên gạch
	void OnCollisionStay2D(Collision2D col){
		if(col.gameObject.tag =="Cret" )
		{
			if(col.gameObject.GetComponent<AstarAI>().enabled == true)
				return;
			print("do you want to miss ques");
			
		}
	}
	// kiểm tra collider xem là enemy hay gạch
	void OnTriggerEnter2D(Collider2D col){
		// để edge collider ở chế độ vật lý khi nhân vật chạm
		if(col.gameObject.tag =="Player")
		{
			gameObject.GetComponent<EdgeCollider2D>().isTrigger = true;
		}
		if(col.gameObject.tag =="Cret")
		{
			// Enemies only trigger this while the brick's Animator is running.
			if(GetComponent<Animator>().enabled ==false)
				return;
			StartCoroutine(timeBeginBox2D());
			
		}
		// sự kiện ăn coins
		if(col.gameObject.tag=="Coins")
		{
			// Counter of remaining coins is decreased before the coin is destroyed.
			CoinManager.dem--; 
			Destroy(col.gameObject);
		}
	}
	// set collider đụng gạch khi tải lại 
	IEnumerator timeBeginBox2D()
	{
		yield return new WaitForSeconds(0f);
		// Shifts the polygon collider first, then after 0.5 s enables the top box collider.
		gameObject.GetComponent<PolygonCollider2D>().offset = new Vector2(-0.3f, 0.2f);
		GetComponent<EdgeCollider2D>().isTrigger = false;
		yield return new WaitForSeconds(0.5f);
		gameObject.GetComponent<BoxCollider2D>().enabled =true;
	}
}
