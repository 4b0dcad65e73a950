/*
 * Drives a joystick-controlled 2D character on a tile grid and ends the round on a win or a loss.
 * Each frame, Update point-casts at eight marker objects around the body. Move then reads the
 * joystick and translates the player using the blocking flags. RayCastPoint runs after Move and
 * refreshes those flags from the new hits, so Move sees flags from the previous frame plus any
 * trigger changes since. Trigger and collision callbacks switch gravity and constraints in
 * "cauthang" and "thanhngang" zones, count coins toward a level-dependent goal, and pause the game
 * with a result panel. OnclickA and OnclickB transform the "go" object under a lower side marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class player : MonoBehaviour {

	/// <summary>
	/// Each step moves 0.5 * speed * deltaTime along one axis.
	/// </summary>
	public float speed;
	/// <summary>
	/// These are blocking flags set by RayCastPoint. A true mid flag stops horizontal motion toward
	/// that side, checkMidtop true stops moving up, and checkMidBottom true stops moving down and
	/// clears "treo".
	/// </summary>
	public bool checkLeftmid;
	public bool checkLefttop;
	public bool checkLeftBottom;
	public bool checkRightmid;
	public bool checkRighttop;
	public bool checkRightBottom;
	public bool checkMidtop;
	public bool checkMidBottom;
	public Transform[] list;
	/// <summary>
	/// True while inside a "thanhngang" trigger. Move then forces "leo" and skips the idle reset.
	/// </summary>
	bool checkthanhngang;
	bool  checkboxclick;
	/// <summary>
	/// Needs at least eight entries. Indices 0–2 are left mid/top/bottom, 3–5 are right
	/// mid/top/bottom, 6 is mid top and 7 is mid bottom, matching hit0–hit7 and the flags they
	/// drive.
	/// </summary>
	public GameObject [] lsPoint;
	RaycastHit2D hit0;
	RaycastHit2D hit1;
	RaycastHit2D hit2;
	RaycastHit2D hit3;
	RaycastHit2D hit4;
	RaycastHit2D hit5;
	RaycastHit2D hit6;
	RaycastHit2D hit7;
	Animator ani;
	public GameObject Joystick;
	public GameObject effgold;
	Vector3 dir;
	public GameObject spareObject;


	public GameObject panel ;
	public GameObject panel_Gover;
	public GameObject panel_Win;
	int coinCount;
	/// <summary>
	/// Set once in Start from the level tier and compared for equality in OnTriggerEnter2D.
	/// </summary>
	int coinsToWin;
	int brickLossCount;
	int level;

	int gold_int;
	public Text gold;
	float width = 1280;
	float height = 800;
	void Start () {
		// A missing key gives level 1. In the tiers below, level 15 falls only in 11–20, so the
		// goal is 5 coins, and level 0 or below still gets 4.
		level = PlayerPrefs.GetInt (FileMangager.KEY_CURRENT_LEVEL, 1);
		if (level <= 10) {
			coinsToWin = 4;
		}
		if (level > 10 && level <= 20) {
			coinsToWin = 5;
		}
		if (level > 20 && level <= 30) {
			coinsToWin = 7;
		}
		if (level > 30 && level <= 40) {
			coinsToWin = 8;
		}
		if (level > 40) {
			coinsToWin = 10;
		}

		gold_int = PlayerPrefs.GetInt ("gold",0);
		gold.text = "" + gold_int;
		// ve bg: width 1280 x height 800 
		Camera.main.aspect= width/height ;
		ani = 	GetComponent<Animator>();
		checkMidtop = true;
		// Overrides any Inspector value. pollInput needs this object to carry JoyStickControls on
		// every frame.
		Joystick = GameObject.Find ("Joystick");
	}
	
	// Update is called once per frame
	void Update () {
	
		// A zero direction makes each cast a point test that returns the collider under the
		// marker. When nothing is there, the hit's collider is null.
		hit0 = Physics2D.Raycast(lsPoint[0].transform.position, Vector2.zero);
		hit1 = Physics2D.Raycast(lsPoint[1].transform.position, Vector2.zero);
		hit2 = Physics2D.Raycast(lsPoint[2].transform.position, Vector2.zero);
		hit3 = Physics2D.Raycast(lsPoint[3].transform.position, Vector2.zero);
		hit4 = Physics2D.Raycast(lsPoint[4].transform.position, Vector2.zero);
		hit5 = Physics2D.Raycast(lsPoint[5].transform.position, Vector2.zero);
		 hit6 = Physics2D.Raycast(lsPoint[6].transform.position, Vector2.zero);
		hit7 = Physics2D.Raycast(lsPoint[7].transform.position, Vector2.zero);
		// Move acts before this frame's hits are classified. Swapping the two calls would make
		// blocking take effect one frame sooner.
		Move();
		RayCastPoint();
	}


	/// <summary>
	/// Turns the eight hits into the blocking flags. The tag checks come first, and the null resets
	/// follow at the end.
	/// </summary>
	public void RayCastPoint(){
		

		//  check ben trai: kiem tra vot 3 point
		if(hit0.collider !=null)
		{
			if(hit0.collider.gameObject.tag=="gach")
			{
				checkLeftmid = true;
			}
				if(hit0.collider.gameObject.tag =="go")
			{
				checkLeftmid = true;
			}

			// Any other tag clears the flag. A null hit is cleared further down.
			if(hit0.collider.gameObject.tag!="go" && hit0.collider.gameObject.tag!="gach")
			{
				checkLeftmid = false;
			}
		}

		if(hit3.collider !=null)
		{
			if(hit3.collider.gameObject.tag=="gach")
			{
				checkRightmid = true;
			}
			if(hit3.collider.gameObject.tag =="go")
			{
				checkRightmid = true;
			}
			
			if(hit3.collider.gameObject.tag!="go" && hit3.collider.gameObject.tag!="gach")
			{
				checkRightmid = false;
			}
		}

		// The top flags become true on "gach" or "go" but keep their old value over other tags.
		// Only a null hit clears them.
		if(hit1.collider !=null)
		{
			if(hit1.collider.gameObject.tag=="gach")
			{
				checkLefttop = true;
			}
			if(hit1.collider.gameObject.tag =="go")
			{
				checkLefttop = true;
			}
			
		
		}

		if(hit4.collider !=null)
		{
			if(hit4.collider.gameObject.tag=="gach")
			{
				checkRighttop = true;
			}
			if(hit4.collider.gameObject.tag =="go")
			{
				checkRighttop = true;
			}
			
	
		}

		// The bottom side flags accept only "go". Any other tag, or null, clears them below.
		if(hit2.collider !=null)
		{

			 if(hit2.collider.gameObject.tag =="go")
			{
				checkLeftBottom = true;
			}
		}

		if(hit5.collider !=null)
		{

			 if(hit5.collider.gameObject.tag =="go")
			{
				checkRightBottom = true;
			}
		}

		// check trung tam

		if(hit6.collider !=null )
		{
			// Over "cauthang", checkMidtop keeps its value. "bg" sets it true and any other tag
			// sets it false. A null hit leaves it unchanged.
			if(hit6.collider.gameObject.tag!="cauthang")
			{
				checkMidtop = false;
			}

			if(hit6.collider.gameObject.tag =="bg")
			{
				checkMidtop = true;
			}

			 
			
		}

		if(hit7.collider !=null)
		{
			if(hit7.collider.gameObject.tag=="gach")
			{
				checkMidBottom = true;
			}
			if(hit7.collider.gameObject.tag =="go")
			{
				checkMidBottom = true;
			}
		
			

		}

		// checkMidBottom has no null reset, so it keeps its last value when nothing is under
		// marker 7.
		if(hit0.collider ==null)
		{
			checkLeftmid = false;
		}
		if(hit1.collider ==null)
		{
			checkLefttop = false;
		}

		if(hit2.collider !=null && hit2.collider.gameObject.tag!="go")
		{
			checkLeftBottom = false;
		}
		if(hit2.collider ==null)
		{
			checkLeftBottom = false;
		}

		if(hit3.collider ==null)
		{
			checkRightmid = false;
		}
		if(hit4.collider ==null)
		{
			checkRighttop = false;
		}

		if(hit5.collider !=null && hit5.collider.gameObject.tag!="go")
		{
			checkRightBottom = false;
		}
		if(hit5.collider ==null)
		{
			checkRightBottom = false;
		}

		if(hit7.collider !=null && hit7.collider.gameObject.tag!="go" && hit7.collider.gameObject.tag!="gach" )
		{
			checkMidBottom = false;
		}
		
	}

	/// <summary>
	/// Applies one of four axis moves from dir and sets the "running", "treo" and "leo" animator
	/// bools.
	/// </summary>
	void Move()
	{
		
		pollInput ();

		// Idle means both axes are within ±0.5 and the player is off a bar; this clears all three
		// bools.
		if(Mathf.Abs(dir.x) <= 0.5f && Mathf.Abs(dir.y) <= 0.5f && checkthanhngang==false)
		{
			ani.SetBool("running",false);
			ani.SetBool ("treo", false);
			ani.SetBool("leo",false);
		}


		if(checkthanhngang ==true)
		{
			ani.SetBool("running",false);
			ani.SetBool ("treo", false);
			ani.SetBool("leo",true);
		}

		// Each direction needs the other axis within ±0.5. For example, (1, 0.6) normalizes to
		// about (0.86, 0.51), and that y above 0.5 blocks both horizontal and vertical moves.
		if (dir.x<-0.5f && Mathf.Abs(dir.y) <= 0.5f) {
			// The sign of the x scale records facing, and OnclickA and OnclickB read it.
			transform.localScale = new Vector2 (-0.4614076f, 0.4614076f);
			if (checkLeftmid == true) {
				// The vector is multiplied by zero, so a blocked side only turns the player
				// around.
				transform.Translate (new Vector2 (-0.5f, 0) * 0 * Time.deltaTime);

			} else if(checkLeftmid ==false) {
				transform.Translate (new Vector2 (-0.5f, 0) * speed * Time.deltaTime);
				// The running animation plays only when marker 7 stands on "go" or "gach".
				if(hit7.collider !=null )
				{
					if(hit7.collider.gameObject.tag =="go" || hit7.collider.gameObject.tag =="gach")
					{
						ani.SetBool("running",true);
					}
					else
					{
						ani.SetBool("running",false);
					}
				}
				else
				{
						ani.SetBool("running",false);
				}

			}
		}

		// right move
		if (dir.x > 0.5f && Mathf.Abs(dir.y) <= 0.5f) {
			transform.localScale = new Vector2 (0.4614076f, 0.4614076f);
			if (checkRightmid == true) {
				transform.Translate (new Vector2 (0.5f, 0) * 0 * Time.deltaTime);
			} else {
				transform.Translate (new Vector2 (0.5f, 0) * speed * Time.deltaTime);
				if(hit7.collider !=null )
				{
					if(hit7.collider.gameObject.tag =="go" || hit7.collider.gameObject.tag =="gach")
					{
						ani.SetBool("running",true);
					}
					else
					{
						ani.SetBool("running",false);
					}
				}
				else
				{
					ani.SetBool("running",false);
				}
			}
		}

		// up move
		if (dir.y > 0.5f && Mathf.Abs(dir.x) <= 0.5f) {
			// Moving up is refused while checkMidtop is true. That is its value from Start and
			// again after leaving "cauthang".
			if (checkMidtop == true ) {
				transform.Translate (new Vector2 (0, 0) * 0 * Time.deltaTime);
				ani.SetBool ("treo", false);

			} else {

				transform.Translate (new Vector2 (0, 0.5f) * speed * Time.deltaTime);
				ani.SetBool ("treo", true);
				ani.SetBool("running",false);
			}
		}

		// move down
		if (dir.y < -.5f && Mathf.Abs(dir.x) <= 0.5f) {
			  if (checkMidBottom ==true ) {
				  
				transform.Translate (new Vector2 (0, 0) * 0 * Time.deltaTime);
				ani.SetBool ("treo", false);

			} else {
				
				transform.Translate (new Vector2 (0, -0.5f) * speed * Time.deltaTime);
				ani.SetBool ("treo", true);
				ani.SetBool("running",false);
			}
			

		}

		// Standing on ground clears "treo", overriding a climb set earlier in this frame.
		if(checkMidBottom == true)
		{
			ani.SetBool ("treo", false);
		}

	}



	/// <summary>
	/// Reads the JoyStickControls axes and clamps the length to 1. For example, (0.9, 0.9) has
	/// length 1.27 and becomes about (0.71, 0.71).
	/// </summary>
	Vector3 pollInput()
	{
		//get joystick direction here

		dir = Vector3.zero;
		dir.x = Joystick.GetComponent<JoyStickControls>().Horizontal();
		dir.y = Joystick.GetComponent<JoyStickControls>().Vertical();
		
		if (dir.magnitude > 1)
			dir.Normalize();
		return dir;
	}



	/// <summary>
	/// Solid contact with "Cret" sets timeScale to 0, which zeroes deltaTime and halts Move. It
	/// also stops that object's AstarAI and shows the game-over panel.
	/// </summary>
	public void OnCollisionEnter2D(Collision2D col)
	{
		if(col.gameObject.tag =="Cret")
		{
			Time.timeScale = 0;
			col.gameObject.GetComponent<AstarAI>().enabled = false;
			panel.SetActive (true);
			panel_Gover.SetActive(true);
			
		}
		
	}




	public void OnTriggerEnter2D(Collider2D col)
	{
		
		// Each coin raises both counters and is destroyed, so it is counted once.
		if(col.gameObject.tag =="Coins")
		{
			coinCount++;
			gold_int++;
			gold.text = "" + gold_int;
			Destroy(col.gameObject);

			// coinCount counts only this run's coins; gold_int is the running total loaded from
			// PlayerPrefs. This is the only place this class saves gold.
			if(coinCount ==coinsToWin)
			{
				// The win fires when the count equals the goal. The level goes to
				// FileMangager.UpdateLevel before the pause and panels.
				FileMangager.UpdateLevel(level);
				MyAdvertisement.ShowFullNormal ();
				Time.timeScale = 0;
				PlayerPrefs.SetInt("gold",gold_int);
				PlayerPrefs.Save();
				panel.SetActive(true);
				panel_Win.SetActive(true);

			}

		}

		// This is the same loss for trigger contact, with a MyAdvertisement.ShowFullNormal call
		// added.
		if(col.gameObject.tag =="Cret")
		{
			Time.timeScale = 0;
			col.gameObject.GetComponent<AstarAI>().enabled = false;
			MyAdvertisement.ShowFullNormal ();
			panel.SetActive (true);
			panel_Gover.SetActive(true);
			
		}


	}

	/// <summary>
	/// Runs every physics step while overlapping, so each branch reapplies its settings
	/// continuously.
	/// </summary>
	public void OnTriggerStay2D(Collider2D col)
	{



		// Inside "cauthang", gravity is off and the zone's EdgeCollider2D is disabled until exit.
		// Moving up is then allowed unless marker 6 sees "bg", "go" or "gach".
		if(col.gameObject.tag =="cauthang")
		{
			checkMidtop = false;
			GetComponent<Rigidbody2D>().gravityScale = 0;
			if (col.gameObject.GetComponent<EdgeCollider2D>().enabled ==true) {
				col.gameObject.GetComponent<EdgeCollider2D>().enabled = false;
			}
			 if(hit6.collider !=null )
			{
				if(hit6.collider.gameObject.tag =="bg" || hit6.collider.gameObject.tag =="go" ||hit6.collider.gameObject.tag =="gach")
				{
					checkMidtop = true;
					ani.SetBool("treo",false);
				}
				if(hit6.collider.gameObject.tag =="thanhngang")
				{
					checkMidtop = false;
				}

			}
			
			
		}


		// Freezing X and Y pins the player on the bar despite gravity 1, until the exit handler
		// lifts the lock.
		if(col.gameObject.tag =="thanhngang")
		{
			checkthanhngang = true;
			GetComponent<Rigidbody2D>().gravityScale = 1;
			GetComponent<Rigidbody2D>().constraints =RigidbodyConstraints2D.FreezePositionX|RigidbodyConstraints2D.FreezePositionY|RigidbodyConstraints2D.FreezeRotation;
			ani.SetBool("leo",true);
		}


		if(col.gameObject.tag =="bg")
		{
			GetComponent<Rigidbody2D>().gravityScale = 1;
			
		}

	
		// brickLossCount lets this loss fire only once, though the stay callback repeats.
		if(col.gameObject.tag =="go" && hit7.collider !=null && hit7.collider.gameObject.tag =="gach" && brickLossCount <1)
		{
			// Touching a "go" trigger while marker 7 is over "gach" is a loss. The player's
			// CircleCollider2D becomes a trigger and gravity is cut.
			brickLossCount ++;
			GetComponent<Rigidbody2D>().gravityScale =0;
			GetComponent<CircleCollider2D>().isTrigger = true;
			Time.timeScale = 0;
			MyAdvertisement.ShowFullNormal ();
			panel.SetActive (true);
			panel_Gover.SetActive(true);
			
		}


	}

	public void OnTriggerExit2D(Collider2D col)
	{

		if(col.gameObject.tag =="cauthang")
		{
			// Re-enables the edge collider that was disabled in OnTriggerStay2D and restores
			// gravity and the up-block.
			col.GetComponent<EdgeCollider2D>().enabled = true;
			GetComponent<Rigidbody2D>().gravityScale = 1;
			checkMidtop = true;
		}



		if(col.gameObject.tag =="thanhngang")
		{


			// Over "bg", checkMidBottom is cleared so the player can move down at once.
			if(hit7.collider !=null && hit7.collider.gameObject.tag =="bg")
			{
					Debug.Log("Loiiiiiiiiiiiiiiiii");
					GetComponent<Rigidbody2D>().gravityScale = 1;
					checkMidBottom = false;
				
			}
			if(hit7.collider !=null && hit7.collider.gameObject.tag =="go")
			{
				GetComponent<Rigidbody2D>().gravityScale = 1;
			}
			// Ends with only rotation frozen, which releases the position lock from the bar.
			GetComponent<Rigidbody2D>().constraints =RigidbodyConstraints2D.None;
			GetComponent<Rigidbody2D>().constraints =RigidbodyConstraints2D.FreezeRotation;

			ani.SetBool("leo",false);
			checkthanhngang = false;
		}

		
	}


	/// <summary>
	/// Acts on the lower marker behind the facing side. Facing right (positive x scale) uses marker
	/// 2 with marker 0 empty; facing left uses marker 5 with marker 3 empty.
	/// </summary>
	public void OnclickA()
	{
		
		if(transform.localScale.x> 0f && hit2.collider !=null && hit2.collider.gameObject.tag=="go" && hit0.collider ==null)
	{

      // Swaps the object's child mesh for its sprite and animation, shifts its position and
      // collider offset, and makes the collider a trigger. The object then no longer blocks, and
      // its "go" tag can reach OnTriggerStay2D.
      hit2.collider.gameObject.GetComponentInChildren<MeshRenderer>().enabled = false;
          hit2.collider.gameObject.GetComponent<SpriteRenderer>().enabled = true;
			hit2.collider.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 2;
			hit2.collider.gameObject.GetComponent<Animator>().enabled =true;
			hit2.collider.gameObject.GetComponent<PolygonCollider2D>().offset = new Vector2(-0.3f,0.3f);
			hit2.collider.gameObject.GetComponent<Transform>().localPosition = new Vector3(0.3f,0.3f,0);
			
			hit2.collider.gameObject.GetComponent<PolygonCollider2D>().isTrigger = true;
	}
		if(transform.localScale.x< 0f && hit5.collider !=null && hit5.collider.gameObject.tag=="go" && hit3.collider ==null)
		{
			
			hit5.collider.gameObject.GetComponentInChildren<MeshRenderer>().enabled = false;
			hit5.collider.gameObject.GetComponent<SpriteRenderer>().enabled = true;
			hit5.collider.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 2;
			hit5.collider.gameObject.GetComponent<Animator>().enabled =true;
			hit5.collider.gameObject.GetComponent<PolygonCollider2D>().offset = new Vector2(-0.3f,0.3f);
			hit5.collider.gameObject.GetComponent<Transform>().localPosition = new Vector3(0.3f,0.3f,0);
			
			hit5.collider.gameObject.GetComponent<PolygonCollider2D>().isTrigger = true;
			
		}

	}


	/// <summary>
	/// Mirrors OnclickA on the facing side. It uses marker 5 when facing right and marker 2 when
	/// facing left, each needing that side's mid marker empty.
	/// </summary>
	public void OnclickB()
	{
	
		if(transform.localScale.x> 0f && hit5.collider !=null && hit5.collider.gameObject.tag=="go" && hit3.collider ==null)
	    {
		
          hit5.collider.gameObject.GetComponentInChildren<MeshRenderer>().enabled = false;
          hit5.collider.gameObject.GetComponent<SpriteRenderer>().enabled = true;
			hit5.collider.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 2;
			hit5.collider.gameObject.GetComponent<Animator>().enabled =true;
			hit5.collider.gameObject.GetComponent<PolygonCollider2D>().offset = new Vector2(-0.3f,0.3f);
			hit5.collider.gameObject.GetComponent<Transform>().localPosition = new Vector3(0.3f,0.3f,0);
			
			hit5.collider.gameObject.GetComponent<PolygonCollider2D>().isTrigger = true;
	   }

			if(transform.localScale.x< 0f && hit2.collider !=null && hit2.collider.gameObject.tag=="go" && hit0.collider ==null)
		{

			hit2.collider.gameObject.GetComponentInChildren<MeshRenderer>().enabled = false;
			hit2.collider.gameObject.GetComponent<SpriteRenderer>().enabled = true;
			hit2.collider.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 2;
			hit2.collider.gameObject.GetComponent<Animator>().enabled =true;
			hit2.collider.gameObject.GetComponent<PolygonCollider2D>().offset = new Vector2(-0.3f,0.3f);
			hit2.collider.gameObject.GetComponent<Transform>().localPosition = new Vector3(0.3f,0.3f,0);
			
			hit2.collider.gameObject.GetComponent<PolygonCollider2D>().isTrigger = true;
		}

	}

}
