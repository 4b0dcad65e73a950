using UnityEngine;

public class FileMangager {

	// key lưu level đang chơi
	public const string KEY_CURRENT_LEVEL = "currentLevel";
	// key lưu level cao nhất đã qua
	public const string KEY_LEVEL = "level";

	// lưu level vừa qua nếu cao hơn level đã lưu
	public static void UpdateLevel(int level)
	{
		if(level > PlayerPrefs.GetInt(KEY_LEVEL, 0))
			PlayerPrefs.SetInt(KEY_LEVEL, level);
		PlayerPrefs.Save();
	}
}
