/*
 * Runs three end-to-end checks on start-up and saved progress. The splash screen fills its slider
 * and then hands over to the second scene. PlayMission goes through the loading screen into the
 * Game scene. Gold and a star come back after a Host.Reset. Each test registers scenes or builds
 * components with the GameTest helpers, advances time with Run and then asserts on the active
 * scene and the values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelbeVel.LoadingScreen;
using Xunit;

public class BuildTests : GameTest
{
	[Fact]
	public void Splash_fills_its_slider_then_activates_scene_1()
	{
		Slider slider = null;
		Host.AddScene("Splash", () => slider = Make<Initialization>(set: i => { i.logoTime = 1f; i.slider = Add<Slider>(i); }).slider);
		Host.AddScene("Loader", () => { });
		Host.LoadFirstScene();
		// With logoTime 1, half a second should leave the slider near 0.3, and 1.1 s should leave
		// it between 0.6 and 0.95 with Splash still active; the bands are wide, so the exact fill
		// curve is not pinned.
		Run(0.5f);
		Assert.InRange(slider.value, 0.25f, 0.35f);
		Run(0.6f);
		Assert.InRange(slider.value, 0.6f, 0.95f);
		Assert.Equal("Splash", SceneManager.GetActiveScene().name);
		Run(1f);
		Assert.Equal("Loader", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void PlayMission_loads_Game_through_the_loading_screen()
	{
		GameManager game = null;
		Host.AddScene("Menu", () =>
		{
			game = Make<GameManager>("GameManager", g => Add<MissionInfoManager>(g, m => m._missionInfos = new[] { Add<MissionInfo>(g) }));
			Make<LoadingScreen>(set: l => { l.OverLay = Make<Image>("Overlay", parent: l).gameObject; l.BlackOverLay = Make<Image>("Black", parent: l).gameObject; });
		});
		Host.AddScene("Game", () => new GameObject("Level"));
		Host.LoadFirstScene();
		Run(0.1f);
		game.PlayMission();
		Assert.True(LoadingScreen.instance.OverLay.activeSelf);
		Run(1f);
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.NotNull(GameObject.Find("Level"));
		Assert.False(LoadingScreen.instance.OverLay.activeSelf);
	}

	[Fact]
	public void Gold_and_a_star_survive_a_restart()
	{
		var progress = Make<GameProgress>(set: p => { p._gold = Add<Gold>(p); p._isPlaneUnlocked = new bool[3]; });
		Run(0.1f);
		progress._gold.Add(250);
		progress.UnlockStar(4, 1);
		// Host.Reset drops the objects but keeps the PlayerPrefs file, which GameTest deletes only
		// when a test starts, so the second GameProgress reads back what the first one saved.
		Host.Reset();
		progress = Make<GameProgress>(set: p => { p._gold = Add<Gold>(p); p._isPlaneUnlocked = new bool[3]; });
		Run(0.1f);
		Assert.Equal(250, progress._gold.Amount);
		Assert.True(progress.IsStarUnlocked(4, 1));
		// Only star 1 of mission 4 was unlocked, so star 2 of the same mission stays locked.
		Assert.False(progress.IsStarUnlocked(4, 2));
	}
}
