/*
 * Drives the StartMenu, Maps and GamePlay scenes through host commands and checks menus, settings,
 * level access and pause state. Buttons are reached by "object method" lines, which the host sends
 * as messages, and results are read from the status line or from component fields.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene {

	[Fact]
	public void StartMenuLoadsForFourSeconds() {
		PlayerPrefs.SetFloat("music", 0.5f);
		Host.Load("StartMenu");
		var menu = Get<StartMenuControls>("StartMenu");
		Assert.Equal(0, Get<Animator>("Menu").speed);
		// After Load's single frame, the loading bar already shows 0.005.
		Assert.Equal(0.005f, Get<Image>("LoadBar").fillAmount, 4);
		Assert.Equal(0.5f, menu.s_music.value);
		Assert.Equal(1, menu.a_sound.volume);
		Assert.Equal(1.6f, Camera.main.aspect);
		// At 3.9 s the loading panel is still open and the bar is full. After 0.2 s more the panel
		// has closed.
		Assert.Contains("panels [Loading]", Run("wait 3.9"));
		Assert.Equal(1, Get<Image>("LoadBar").fillAmount);
		Assert.Contains("panels []", Run("wait 0.2"));
		Assert.Equal(1, Get<Animator>("Menu").speed);
	}

	[Fact]
	public void SettingsSaveOnlyNearTheEnds() {
		Host.Load("StartMenu");
		Run("StartMenu OnClickSetting", "SliderMusic set_value 0.2", "SliderSound set_value 0.8");
		// Slider values near the ends are saved as the ends: 0.2 is saved as 0 and 0.8 as 1.
		Assert.Contains("[Loading Setting]", Run("StartMenu OnclickOKSetting", "wait 0.1", "StartMenu OnClickSetting"));
		Assert.Equal(0, PlayerPrefs.GetFloat("music", -1));
		Assert.Equal(1, PlayerPrefs.GetFloat("sound", -1));
		Assert.Equal(0, Get<AudioSource>("Music").volume);
		// Between the ends nothing is saved; NO closes without saving.
		Run("SliderMusic set_value 0.79", "StartMenu OnclickOKSetting", "StartMenu OnClickSetting", "SliderSound set_value 0.1");
		Assert.Equal(0, PlayerPrefs.GetFloat("music", -1));
		Assert.Contains("[Loading]", Run("StartMenu OnClickNOSetting"));
		Assert.Equal(1, PlayerPrefs.GetFloat("sound", -1));
	}

	[Fact]
	public void PlayOpensTheLevelList() {
		Host.Load("StartMenu");
		Assert.StartsWith("scene Maps", Run("StartMenu onClickPlay"));
	}

	[Fact]
	public void ExitAsksThenQuits() {
		Host.Load("StartMenu");
		Assert.Contains("ExitGame", Run("StartMenu onClickExitGame"));
		Assert.DoesNotContain("ExitGame", Run("StartMenu onClickNOExit"));
		Assert.False(Application.quitting);
		Run("StartMenu onClickYESExit");
		Assert.True(Application.quitting);
	}

	[Fact]
	public void LevelListScrollsAQuarterWithinItsGuards() {
		Host.Load("Maps");
		var view = Get<ScrollRect>("ScrollRect");
		Run("ScollView onClickRight");
		// Each click moves the list a quarter. Right is refused from 0.81, and left is refused
		// from 0.19.
		Assert.Equal(0.25f, view.horizontalNormalizedPosition);
		Run("ScollView onClickLeft", "ScollView onClickLeft");
		Assert.Equal(0, view.horizontalNormalizedPosition);
		view.horizontalNormalizedPosition = 0.81f;
		Run("ScollView onClickRight");
		Assert.Equal(0.81f, view.horizontalNormalizedPosition);
		view.horizontalNormalizedPosition = 0.19f;
		Run("ScollView onClickLeft");
		Assert.Equal(0.19f, view.horizontalNormalizedPosition);
	}

	[Fact]
	public void BackAndEscapeLeaveTheLevelList() {
		Host.Load("Maps");
		Assert.StartsWith("scene StartMenu", Run("ScollView onClickBack"));
		Host.Load("Maps");
		Assert.StartsWith("scene StartMenu", Run("key Escape"));
	}

	[Fact]
	public void OnlyWonLevelsAndTheNextOneOpen() {
		Host.Load("Maps");
		// With no level won, only level 1 opens, because the limit is the saved level plus one.
		Assert.StartsWith("scene Maps", Run("level 2"));
		Assert.StartsWith("scene GamePlay", Run("level 1"));
		Assert.Equal(1, PlayerPrefs.GetInt(FileMangager.KEY_CURRENT_LEVEL, 0));
		FileMangager.UpdateLevel(50);
		FileMangager.UpdateLevel(3);
		Host.Load("Maps");
		// Saving 3 after 50 keeps 50, so 50 opens and 51 is past MAX_LEVEL.
		Assert.StartsWith("scene Maps", Run("level 51"));
		Assert.Contains("Lv 50", Run("level 50"));
	}

	[Fact]
	public void LevelShowsItsMapAndNumber() {
		PlayerPrefs.SetInt(FileMangager.KEY_CURRENT_LEVEL, 7);
		Host.Load("GamePlay");
		Assert.Contains("level Lv 7", Host.Status());
		Assert.NotNull(Find("Map7"));
		Assert.Null(Find("Map1"));
	}

	[Fact]
	public void PauseStopsTimeAndResumeStartsIt() {
		Host.Load("GamePlay");
		Assert.Contains("timeScale 0 | panels [Pause]", Run("key Escape"));
		// The word "false" reaches the bool parameter through SendMessage's conversion.
		Assert.Contains("timeScale 1 | panels []", Run("UiInGame onClickPause false"));
		Assert.True(Get<AudioSource>("Music").isPlaying);
		Assert.Contains("timeScale 0 | panels [Pause]", Run("UiInGame onClickPause true"));
		Assert.False(Get<AudioSource>("Music").isPlaying);
	}

	[Fact]
	public void LeaveRestartAndNextRunTimeAgain() {
		Host.Load("GamePlay");
		Time.timeScale = 0;
		// Leaving a paused game sets timeScale back to 1.
		Assert.StartsWith("scene StartMenu | timeScale 1", Run("UiInGame onClickExit"));
		Host.Load("GamePlay");
		Time.timeScale = 0;
		Assert.StartsWith("scene GamePlay | timeScale 1 | panels [] | hero (1.50", Run("drag 1 0", "wait 0.1", "UiInGame onClickReset"));
		Time.timeScale = 0;
		// Next stays on level 1 until level 1 is saved as won. After that it moves to level 2.
		Assert.Contains("level Lv 1", Run("UiInGame onClickNext"));
		FileMangager.UpdateLevel(1);
		Assert.Contains("level Lv 2", Run("UiInGame onClickNext"));
		Assert.Equal(1, Time.timeScale);
	}
}
