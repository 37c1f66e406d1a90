/*
 * Exercises the main menu of scene 0 through simulated taps and keys. MainMenu_Manager's state
 * decides which screen object exists and whether the preview camera renders. Settings such as
 * total score, sensitivity, mute boxes and rank are written to PlayerPrefs and read back after
 * World.Restart. A settings popup blocks the controls outside it. Other tests cover the about
 * panel, the website and level buttons, quitting with Escape, and the layout of GUI children, the
 * viewport camera and a tiled sprite.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void ScreensFollowTheStateAndThePreviewCameraIsOnOnlyOnMain() {
		World.Start(0);
		Camera preview = World.Find<Camera>("PreviewCamera");
		Assert.NotNull(World.Find("MainScreen"));
		Assert.Null(World.Find("StoreScreen"));
		Assert.Null(World.Find("PlayScreen"));

		// Only one screen object exists at a time. The preview camera is off on Store and on again
		// once Play's back button returns to Main.
		World.Tap("StoreButton");
		Assert.Equal(MainMenu_Manager.MenuState.Store, MainMenu_Manager.Instance.ActiveState);
		Assert.NotNull(World.Find("StoreScreen"));
		Assert.Null(World.Find("MainScreen"));
		Assert.False(preview.enabled);

		World.Tap("StoreBackButton");
		World.Tap("PlayButton");
		Assert.NotNull(World.Find("PlayScreen"));
		Assert.Null(World.Find("StoreScreen"));
		World.Tap("PlayBackButton");
		Assert.True(preview.enabled);
	}

	[Fact]
	public void TheMenuFigureCyclesItsIdleAnimations() {
		World.Start(0);
		Animation figure = World.Find<Animation>("FigureMesh");
		Assert.True(figure.IsPlaying("idle"));
		bool idle2 = false, idle3 = false;
		// Sampled once a second for 30 seconds, the figure must be seen playing both idle2 and
		// idle3.
		for (int i = 0; i < 30; i++) {
			World.Run(1f);
			idle2 |= figure.IsPlaying("idle2");
			idle3 |= figure.IsPlaying("idle3");
		}
		Assert.True(idle2 && idle3);
	}

	[Fact]
	public void TotalScoreIsSavedOnTheFirstRunFollowsChangesAndIsReadOnTheNext() {
		World.Start(0);
		UILabel label = World.Find<UILabel>("ScoreLabel");
		// On a first run the total is saved as 5000 and shown with a thousands separator.
		// ChangeTotalScore(250) then shows "5,250".
		Assert.Equal("5,000", label.text);
		Assert.Equal(5000, PlayerPrefs.GetInt("total_score"));

		MainMenu_Manager.Instance.ChangeTotalScore(250);
		Assert.Equal("5,250", label.text);

		PlayerPrefs.SetInt("total_score", 7000);
		World.Restart(0);
		Assert.Equal("7,000", World.Find<UILabel>("ScoreLabel").text);
		Assert.Equal(7000, MainMenu_Manager.Instance.TotalScore);
	}

	[Fact]
	public void ControlsOutsideTheOpenSettingsPopupTakeNoTapUntilItCloses() {
		World.Start(0);
		Assert.Null(World.Find("MusicBox"));
		World.Tap("SettingsButton");
		Assert.NotNull(World.Find("MusicBox"));
		// While the popup is open, the Store button is disabled and a tap on it leaves the state
		// at Main, while the popup's own SensPlus stays enabled.
		Assert.False(World.Find<UIButton>("StoreButton").isEnabled);
		Assert.True(World.Find<UIButton>("SensPlus").isEnabled);

		World.Tap("StoreButton");
		Assert.Equal(MainMenu_Manager.MenuState.Main, MainMenu_Manager.Instance.ActiveState);

		World.Tap("SettingsClose");
		Assert.Null(World.Find("MusicBox"));
		World.Tap("StoreButton");
		Assert.Equal(MainMenu_Manager.MenuState.Store, MainMenu_Manager.Instance.ActiveState);
	}

	[Fact]
	public void MusicAndSoundBoxesMuteTheirSourcesAndAreKeptForTheNextRun() {
		World.Start(0);
		World.Run(3.5f);
		AudioSource music = World.Find<AudioSource>("MenuMusic");
		AudioSource sound = World.Find<AudioSource>("MenuManager");
		Assert.True(music.isPlaying);
		Assert.True(music.volume > 0.7f);
		Assert.False(music.mute || sound.mute);

		World.Tap("SettingsButton");
		// The music box unchecks and mutes only the music, and the sound box mutes the MenuManager
		// source.
		World.Tap("MusicBox");
		Assert.False(World.Find<UICheckbox>("MusicBox").isChecked);
		Assert.True(music.mute);
		Assert.False(sound.mute);
		World.Tap("SoundBox");
		Assert.True(sound.mute);

		// A sound source that comes later catches up with the muted state.
		GameObject late = new GameObject("LateSound");
		late.AddComponent<AudioSource>();
		late.AddComponent<Audio_SoundSource>();
		World.Run(World.Frame);
		Assert.True(late.GetComponent<AudioSource>().mute);

		// Both mutes survive a restart. Tapping the music box again unmutes the music and saves 1
		// under "MusicBox".
		World.Restart(0);
		World.Run(World.Frame);
		Assert.True(World.Find<AudioSource>("MenuMusic").mute);
		Assert.True(World.Find<AudioSource>("MenuManager").mute);
		World.Tap("SettingsButton");
		World.Tap("MusicBox");
		Assert.False(World.Find<AudioSource>("MenuMusic").mute);
		Assert.Equal(1, PlayerPrefs.GetInt("MusicBox"));
	}

	[Fact]
	public void SensitivityStopsAtOneAndTenAndIsReadByTheLevelCamera() {
		World.Start(0);
		World.Tap("SettingsButton");
		UILabel value = World.Find<UILabel>("SensValue");
		// The value shows as two digits. Seven taps up from 05 stop at 10, twelve down stop at 01,
		// and one more tap saves 2, which the menu and scene 1's camera both read after
		// restarting.
		Assert.Equal("05", value.text);
		for (int i = 0; i < 7; i++) World.Tap("SensPlus");
		Assert.Equal("10", value.text);
		for (int i = 0; i < 12; i++) World.Tap("SensMinus");
		Assert.Equal("01", value.text);
		World.Tap("SensPlus");

		World.Restart(0);
		World.Tap("SettingsButton");
		Assert.Equal("02", World.Find<UILabel>("SensValue").text);
		World.Restart(1);
		Assert.Equal(2, World.Find<CameraTest>("Main Camera").Sensitivity.SensValue);
	}

	[Fact]
	public void AboutUsShowsAndHidesItsTexturesAndTexts() {
		World.Start(0);
		GUITexture logo = World.Find<GUITexture>("AboutLogo");
		GUIText credits = World.Find<GUIText>("AboutCredits");
		Assert.False(logo.enabled || credits.enabled);
		// The about textures and texts stay hidden until AboutButton and are hidden again by
		// AboutClose.
		World.Tap("AboutButton");
		Assert.True(logo.enabled && credits.enabled);
		World.Tap("AboutClose");
		Assert.False(logo.enabled || credits.enabled);
	}

	[Fact]
	public void WebsiteOpensItsAddressAndTheLevelButtonLoadsTheLevel() {
		World.Start(0);
		// The website button only logs the address it opens. Level1Button loads scene 1, where the
		// player exists.
		Assert.Contains("Opening URL: http://www.example.com", World.Log(() => World.Tap("WebsiteButton")));
		World.Tap("PlayButton");
		World.Tap("Level1Button");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(World.Find<PlayerHealth>("Player"));
	}

	[Fact]
	public void EscapeQuitsAndThePrefsAreKept() {
		World.Start(0);
		World.Tap("SettingsButton");
		World.Tap("SensPlus");
		World.Key(KeyCode.Escape);
		Assert.True(EngineHost.HasQuit);
		// The default 5 plus one tap gives 6, and it must already be in the prefs file when Escape
		// quits.
		Assert.Contains("\"Sensitivity\":6", File.ReadAllText(PlayerPrefs.FilePath));
	}

	[Fact]
	public void RankLabelShowsTheSavedRank() {
		World.Start(0);
		PlayerPrefs.SetInt("player_rank", 3);
		World.Restart(0);
		Assert.Equal("3", World.Find<UILabel>("RankLabel").text);
	}

	[Fact]
	public void GuiChildrenFollowTheirParentAndTheViewportAndTiledSpriteAreSet() {
		World.Start(0);
		// Moving a parent's pixelInset moves its children by the same offset: NewsTitle by +20 and
		// −10, and Badge1 by −5 and +5. Badge1 keeps its 32×32 size although its parent was
		// resized.
		GUITexture news = World.Find<GUITexture>("NewsPanel"), badges = World.Find<GUITexture>("BadgePanel");
		Vector2 title = World.Find<GUIText>("NewsTitle").pixelOffset;
		Rect badge = World.Find<GUITexture>("Badge1").pixelInset;
		news.pixelInset = new Rect(news.pixelInset.x + 20, news.pixelInset.y - 10, 300, 120);
		badges.pixelInset = new Rect(badges.pixelInset.x - 5, badges.pixelInset.y + 5, 200, 100);
		World.Run(World.Frame);
		Assert.Equal(title.x + 20, World.Find<GUIText>("NewsTitle").pixelOffset.x);
		Assert.Equal(title.y - 10, World.Find<GUIText>("NewsTitle").pixelOffset.y);
		Assert.Equal(new Rect(badge.x - 5, badge.y + 5, 32, 32), World.Find<GUITexture>("Badge1").pixelInset);

		Camera viewport = World.Find<Camera>("ViewportCamera");
		// The viewport camera covers part of the width from a positive x, and its orthographic
		// size equals its rect height to 3 decimals.
		Assert.True(viewport.rect.width > 0 && viewport.rect.width < 1 && viewport.rect.x > 0);
		Assert.Equal(viewport.rect.height, viewport.orthographicSize, 3);
		Assert.Equal(UISprite.Type.Tiled, World.Find<UITiledSprite>("TiledBackground").type);
	}
}
