using UnityEngine;

public class Levelmanager {

	// số map trong list50map
	public const int MAX_LEVEL = 50;

	// click chọn Lv: chỉ mở level đã qua hoặc level kế tiếp
	public static void OnLevelCLick1(int level)
	{
		if(level > MAX_LEVEL || level > PlayerPrefs.GetInt(FileMangager.KEY_LEVEL, 0) + 1)
			return;
		PlayerPrefs.SetInt(FileMangager.KEY_CURRENT_LEVEL, level);
		PlayerPrefs.Save();
		Application.LoadLevel("GamePlay");
	}
}
