using UnityEngine;
using UnityEngine.UI;

public class ScollView : MonoBehaviour {

	public ScrollRect viewLv;
	public AudioSource a_music;
	public AudioSource a_sound;
	// Use this for initialization
	void Start () {
		// Volumes default to 1 (full) when the "music" or "sound" key has never been saved.
		a_music.volume = PlayerPrefs.GetFloat("music", 1);
		a_sound.volume = PlayerPrefs.GetFloat("sound", 1);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel("StartMenu");
	}
	// click cuộn trái
	public void onClickLeft()
	{
		a_sound.Play();
		// Each click moves a quarter of the scroll range; the 0.20 guard stops a step from going
		// far below 0.
		if(viewLv.horizontalNormalizedPosition>=0.20f)
			viewLv.horizontalNormalizedPosition -= 0.25f;
	}
	// click cuộn phải
	public void onClickRight()
	{
		a_sound.Play();
		// Mirror of the left guard: from at most 0.8 a quarter step lands near 1.
		if(viewLv.horizontalNormalizedPosition<=0.8f)
			viewLv.horizontalNormalizedPosition += 0.25f;
	}
	//click trở về
	public void onClickBack()
	{
		Application.LoadLevel("StartMenu");
	}

}
