using UnityEngine;
using UnityEngine.UI;

public class UiInGameCtrols : MonoBehaviour {


	public AudioSource music;
	public AudioSource sound;
	private int level;
	public Text txt;
	public GameObject pn_Pause;
	public GameObject[] list50map;
	private float width = 1280;
    private float height = 800;

	void Awake()
	{
		//Kiểm tra level 
		level = PlayerPrefs.GetInt(FileMangager.KEY_CURRENT_LEVEL, 1);
		list50map[level-1].SetActive(true);
		// lsy file luu tru
		music.volume = PlayerPrefs.GetFloat("music", 1);
		sound.volume = PlayerPrefs.GetFloat("sound", 1);
		Camera.main.aspect = width / height;

	}


	// Use this for initialization
	void Start () {
		//Hiển thị Level
		txt.text="Lv " + level;
	}
	
	// Update is called once per frame
	void Update () {
		//Pause game khi click nút esc
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape pauses by zeroing timeScale; the exit, reset and next paths all set it back
			// to 1 before loading, or the new scene starts frozen.
			Time.timeScale =0;
			pn_Pause.SetActive(true);
		}
	}
	// OclickExit ngịch game -> Load lại scene MENU
	public void onClickExit()
	{
		Time.timeScale=1;
		Application.LoadLevel("StartMenu");
	}
	//OnClickReset -> Tải lại scene đang ngịch
	public void onClickReset()
	{
		sound.Play();
		Time.timeScale =1;
		// Reloads the current scene by index, resetting all level state.
		Application.LoadLevel(Application.loadedLevel);
	}
	// ONClickNext -> Tải scene tiếp theo
	public void onClickNext()
	{
		sound.Play();
		Time.timeScale=1;
		Levelmanager.OnLevelCLick1(level +1);

	}
	//OnClickPause-> pause game khi ấn tạm dừng và ngược lại khi ấn tiếp tục
	public void onClickPause(bool check)
	{
		sound.Play();
		// true pauses and stops music, false resumes and restarts the music from the beginning.
		if(check==true)
		{
			music.Stop();
			Time.timeScale =0;
			pn_Pause.SetActive(true);
		}
		if(check == false)
		{
			music.Play();
			Time.timeScale =1;
			pn_Pause.SetActive(false);
		}

	}

}
