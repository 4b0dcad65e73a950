using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartMenuControls : MonoBehaviour {

	public Slider s_music;
	public Slider s_sound;
	private float f_music;
	private float f_sound;
	public AudioSource a_music;
	public AudioSource a_sound;
	public GameObject p_loadding;
	public GameObject p_Setting;
	public GameObject p_ExitGame;
	public GameObject p_menu;
	public Image load;
	/// <summary>
	/// Static, so it outlives scene reloads; only while it is false does the loading bar run and
	/// fill.
	/// </summary>
	public static bool checkload = false;
	private float width = 1280;
    private float height = 800;

	// Use this for initialization
	void Start () {
		// Forces a 16:10 view (1280 / 800 = 1.6) whatever the screen shape.
		Camera.main.aspect = width / height;
		// Menu animation is held frozen until the loading delay ends.
		p_menu.GetComponent<Animator>().speed = 0;
		//set âm lượng
		s_music.value = a_music.volume = PlayerPrefs.GetFloat("music", 1);
		s_sound.value = a_sound.volume = PlayerPrefs.GetFloat("sound", 1);

		if(checkload == false)
		{
			p_loadding.SetActive(true);
			StartCoroutine(setTimeLoad());
		}
	}
	IEnumerator setTimeLoad () {
		// Fixed 4 second wait; the bar gains 0.005 per frame, so at 60 fps it reaches 1 after
		// about 3.3 s.
		yield return new WaitForSeconds(4f);
	
		p_loadding.SetActive(false);
		
		p_menu.GetComponent<Animator>().speed = 1;
	
	}
	
	// Update is called once per frame
	void Update () {
		// Volumes are read back every frame, so changes only take effect once saved to
		// PlayerPrefs.
		a_music.volume = PlayerPrefs.GetFloat("music", 1);
		a_sound.volume = PlayerPrefs.GetFloat("sound", 1);
		// set thanh loadding
		if(checkload==false)
		{
			// fillAmount is clamped to 0..1 by Image, so it stays full once done.
			load.fillAmount += 0.005f;
		}
	}
	//Click ok sau khi kéo thanh set âm nhạc âm thành
	public void OnclickOKSetting()
	{
		a_sound.Play();
		//set file luu tru vs 0
		if(s_music.value <= 0.20f)
			PlayerPrefs.SetFloat("music", 0);

		//set file luu tru vs 1
		if(s_music.value >= 0.80)
			PlayerPrefs.SetFloat("music", 1);

		//set file luu tru vs 0
		if(s_sound.value <= 0.20f)
			PlayerPrefs.SetFloat("sound", 0);
		//set file luu tru vs 1
		if(s_sound.value >= 0.80)
			PlayerPrefs.SetFloat("sound", 1);
		// luu tru
		PlayerPrefs.Save();
		p_Setting.SetActive(false);
	}
	//Click NO sau khi kéo thanh set âm nhạc âm thành
	public void OnClickNOSetting()
	{
		a_sound.Play();
		p_Setting.SetActive(false);
	}
	//click setting
	public void OnClickSetting()
	{
		a_sound.Play();
		p_Setting.SetActive(true);
	}
	//click -> Load scen chọn Lv
	public void onClickPlay()
	{
		a_sound.Play();

		Application.LoadLevel("Maps");
	}
	// click Thoát game
	public void onClickExitGame()
	{
		a_sound.Play();
		p_ExitGame.SetActive(true);
	}
	public void onClickYESExit()
	{

		a_sound.Play();
		if(MyAdvertisement.isAd()) 
		{
			MyAdvertisement.ExitGame();
		}
		else
		{
			Application.Quit();
		}


	}
			public void onClickNOExit()
	{
		a_sound.Play();
		p_ExitGame.SetActive(false);
	}
}
