/*
 * Exercises the home, settings and ready screens, ad calls and a setting fetched from the game's
 * server. Results are read from console lines the host prints for audio, opened URLs and ad
 * events, drained through Printed, and from PlayerPrefs. Server starts a python script on
 * ServerPort, where the harness proxy sends the game's web requests, and steps frames until a
 * condition holds. The constants are encoded PlayerPrefs keys and log lines, decoded with D where
 * used.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	const string SoundKey = "GgEdDVVlKAIdBg==", MusicKey = "BBsbClJlKAIdBg==", FakeKey = "Pw8EFlRsDw8DBmFfKBcNEQ==";
	const string InterstitialOpened = "AQ8GB11WAAAcBkNAPQccClBfBh4NDVRXaQseBl9HaRwNAFRaPwsM";
	const string InterstitialClosed = "AQ8GB11WAAAcBkNAPQccClBfCgIHEFRXaQseBl9HaRwNAFRaPwsM";
	const string InterstitialLoaded = "AQ8GB11WAAAcBkNAPQccClBfBQEJB1RXaQseBl9HaRwNAFRaPwsMTQ==";

	[Fact]
	public void HomeScreenPlaysMusicClearsPowerUpsAndLeadsOn()
	{
		// All three power-ups are set before the first frame, so the home screen must clear them.
		GameContex.isSupperMario = GameContex.isShooting = GameContex.isShield = true;
		Do("frames 1");
		Assert.Contains("AudioSource plays " + D("AQEFBnN0") + " (loop)", Printed());
		Assert.False(GameContex.isSupperMario || GameContex.isShooting || GameContex.isShield);

		Do("click HomeButton ButtonRate");
		// Quit opens the exit popup and logs an interstitial opening.
		Assert.Contains("Application.OpenURL " + D("JA8aCFRHc0FHB1RHKAcEEA5aLVMJB0dWJxodEVRAZwQdDVZfLEAKBkJHZwkJDlQdKxwHEB9BPABGFF5BJQo="), Printed());
		Do("click HomeButton ButtonQuit");
		Assert.True(Shown("PopupExit"));
		Assert.Contains(D(InterstitialOpened), Printed());

		// With the popup hidden by hand, Escape must bring it back and pause audio.
		Obj("PopupExit").SetActive(false);
		Do("key Escape", "frames 1", "unkey Escape");
		Assert.True(Shown("PopupExit"));
		Assert.Contains("AudioSource pauses", Printed());

		Do("click HomeButton ButtonPlay", "frames 1");
		Assert.Equal(D("GwsJB0g="), Scene);
	}

	[Fact]
	public void SettingsToggleTheirPreferenceAndSprite()
	{
		Do("frames 1", "open PopupSetting", "frames 1");
		Assert.Equal(D("KxpFDkRAIA1FDF8="), Obj("MusicSprite").GetComponent<UISprite>().spriteName);
		Printed();

		// Each music click flips the stored value: the first stores 1, swaps the sprite and stops
		// the music; the second stores 2 and plays it again.
		Do("click PopupSetting MusicButton");
		Assert.Equal(1, PlayerPrefs.GetInt(D(MusicKey)));
		Assert.Equal(D("KxpFDkRAIA1FDFdV"), Obj("MusicSprite").GetComponent<UISprite>().spriteName);
		Assert.Contains("AudioSource stops " + D("AQEFBnN0"), Printed());
		Do("click PopupSetting MusicButton");
		Assert.Equal(2, PlayerPrefs.GetInt(D(MusicKey)));
		Assert.Contains("AudioSource plays " + D("AQEFBnN0"), Printed());

		// The sound toggle follows the same pattern, storing 1 after the first click.
		Do("click PopupSetting SoundButton");
		Assert.Equal(1, PlayerPrefs.GetInt(D(SoundKey)));
		Assert.Equal(D("KxpFEF5GJ0MHBVc="), Obj("SoundSprite").GetComponent<UISprite>().spriteName);
		Do("click PopupSetting SoundButton");
		Assert.Equal(D("KxpFEF5GJ0MHDQ=="), Obj("SoundSprite").GetComponent<UISprite>().spriteName);

		Do("click PopupSetting BackButton");
		Assert.False(Shown("PopupSetting"));
	}

	[Fact]
	public void SoundsPlayUnlessTurnedOff()
	{
		string click = "AudioSource plays " + D("GQIJGnJfIA0DIURHPQEG");
		Do("frames 1", "open PopupSetting", "frames 1");
		Printed();
		Do("click PopupSetting SoundButton");
		// With sound off, neither the toggle itself nor the Rate button plays anything. Once sound
		// is back on, the toggle's click is heard.
		Assert.DoesNotContain(click, Printed());
		Do("click HomeButton ButtonRate");
		Assert.DoesNotContain("AudioSource plays", Printed());
		Do("click PopupSetting SoundButton");
		Assert.Contains(click, Printed());

		Do("click PopupSetting MusicButton");
		Printed();
		// With music off, returning home from the ready screen does not start the home music.
		Do("click HomeButton ButtonPlay", "frames 1", "click ReadyScene ButtonBack", "frames 2");
		Assert.DoesNotContain("AudioSource plays " + D("AQEFBnN0"), Printed());
	}

	[Fact]
	public void ReadyScreenShowsTheRunAndStartsIt()
	{
		// Values seeded before navigation appear on the ready screen labels, each behind its own
		// prefix.
		GameContex.numLifes = 2;
		GameContex.curLevel = 3;
		GameContex.numScore = 1234;
		GameContex.numCoin = 5;
		Do("frames 1", "click HomeButton ButtonPlay", "frames 2");
		Assert.Equal(D("MU4=") + 2, Text("numLifeCenter"));
		Assert.Equal(D("BSs+Jn0TaV9F") + 3, Text("numLevelCenter"));
		Assert.Equal(D("eV4=") + 1234, Text("numScoreTop"));
		Assert.Equal(D("MU5Y") + 5, Text("numCoinTop"));

		// Escape on the ready screen returns home. Play then enters the level given by curLevel,
		// here level3.
		Do("key Escape", "frames 1", "unkey Escape");
		Assert.Equal(D("AQEFBg=="), Scene);
		Do("frames 1", "click HomeButton ButtonPlay", "frames 1", "click ReadyScene ButtonPlay", "frames 2");
		Assert.Equal(D("BA8BDQ=="), Scene);
		Assert.True(Shown("level3"));
		Do("open PopupPause", "click PopupPause ButtonHome", "frames 1", "click ReadyScene ButtonBack", "frames 1");
		Assert.Equal(D("AQEFBg=="), Scene);

		// NewGame resets the run to 3 lives, level 1 and zero score and coins before loading
		// level1.
		Do("frames 1", "click HomeButton ButtonPlay", "frames 1", "click ReadyScene ButtonNewGame", "frames 2");
		Assert.Equal(D("BA8BDQ=="), Scene);
		Assert.Equal((3, 1, 0, 0), (GameContex.numLifes, GameContex.curLevel, GameContex.numScore, GameContex.numCoin));
		Assert.True(Shown("level1"));
	}

	[Fact]
	public void AdsLoadShowAndComeBack()
	{
		Do("frames 1");
		// An interstitial is loaded on the first frame.
		Assert.Contains(D(InterstitialLoaded), Printed());
		Do("click HomeButton ButtonQuit");
		string shown = Printed();
		int opened = shown.IndexOf(D(InterstitialOpened)), closed = shown.IndexOf(D(InterstitialClosed));
		// Quitting logs open, then close, then a fresh load, in that order, and leaves timeScale
		// at 1.
		Assert.True(opened >= 0 && closed > opened && shown.IndexOf(D(InterstitialLoaded)) > closed);
		Assert.Equal(1, Time.timeScale);

		Do("click ShowAdmob RequestShowSmallBanner", "click ShowAdmob ShowSmallBanner");
		Assert.Contains(D("AQ8GB11WCAokDFBXLApIBkdWJxpIEVRQLAceBlUd"), Printed());
		Do("click ShowAdmob ShowRewardBasedVideo");
		// Output from the first reward-video show is discarded. The second show, with no request
		// in between, prints a different line than a show made right after a request.
		Printed();
		Do("click ShowAdmob ShowRewardBasedVideo");
		Assert.Contains(D("GwsfAkNXaQwJEFRXaRgBB1RcaQ8MQ1hAaQAHFxFBLA8MGhFKLBpG"), Printed());
		Do("click ShowAdmob RequestRewardBasedVideo", "click ShowAdmob ShowRewardBasedVideo");
		Assert.Contains(D("AQ8GB11WGwsfAkNXCw8bBlVlIAoNDGNWPg8aB1RXaQseBl9HaRwNAFRaPwsMQ1dcO04="), Printed());

		ToLevelFromHome();
		// isShowPopupUnityAds stays false in a level until RequestUnityAds is called.
		Assert.False(Main.isShowPopupUnityAds);
		SocialManager.Instance.RequestUnityAds();
		Assert.True(Main.isShowPopupUnityAds);
	}

	static void ToLevelFromHome()
	{
		Do("click HomeButton ButtonPlay", "frames 1", "click ReadyScene ButtonPlay", "frames 2");
	}

	[Fact]
	public void ServerSettingSwitchesToTheAlternateLooks()
	{
		// The reply is awaited until the key holds a value, and it must equal the reply.
		Server(D("eQ=="), () => PlayerPrefs.GetString(D(FakeKey)) != "");
		Assert.Equal(D("eQ=="), PlayerPrefs.GetString(D(FakeKey)));

		Do("click HomeButton ButtonPlay", "frames 2");
		// With that value stored, the ready screen swaps a sprite and hides the new-game button
		// and top panel. The level loads levelFake, and the hero plays a different animation clip.
		Assert.Equal(D("IQsJEUU="), Obj("sLifeTop").GetComponent<UISprite>().spriteName);
		Assert.False(Shown("btnNewGame") || Shown("panelTop"));
		Do("click ReadyScene ButtonPlay", "frames 3");
		Assert.True(Shown("levelFake"));
		Assert.False(Shown("level1") || Shown("textTopHideFake"));
		Assert.Equal(D("Lw8DBm5aLQIN"), Hero.GetComponent<tk2dSpriteAnimator>().clipName);
	}

	[Fact]
	public void ServerReplyOutsideTheTwoValuesLeavesTheSetting()
	{
		PlayerPrefs.SetString(D(FakeKey), D("eA=="));
		WWW asked = null;
		// The ?? keeps one request, created on first poll and reused until done, so the reply
		// "maybe" can be read back. The value stored before stays unchanged.
		Server("maybe", () => (asked = asked ?? new WWW(D("IRocEwscZgwBBFxSPQZGFV8cKB4YD1QcJA8aCl4BZx4AEw=="))).isDone);
		Assert.Equal("maybe", asked.text);
		Assert.Equal(D("eA=="), PlayerPrefs.GetString(D(FakeKey)));
	}

	// Runs frames while the game's server stand-in answers, where the tests' proxy points, until done.
	static void Server(string reply, Func<bool> done)
	{
		// The script path goes four directories up from the test binaries; python3 gets it with
		// the port and reply.
		string script = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/server/server.py"));
		using (Process server = Process.Start(new ProcessStartInfo("python3") { ArgumentList = { script, ServerPort.ToString(), reply } })) {
			// Polls for up to 100 × 100 ms, about ten seconds, before stepping frames anyway.
			for (int wait = 0; wait < 100 && !Listening(); wait++)
				System.Threading.Thread.Sleep(100);
			// Ends after 10 frames on which done holds, or after 300 frames. The script is killed
			// either way.
			for (int i = 0, after = 10; i < 300 && after > 0; i++) {
				Do("frames 1");
				System.Threading.Thread.Sleep(20);
				if (done())
					after--;
			}
			server.Kill();
		}
	}

	// True once the server stand-in takes connections; python can be slow to start on a busy machine.
	static bool Listening()
	{
		try {
			// A successful connect means the port accepts; the client is disposed at once.
			using (new System.Net.Sockets.TcpClient("127.0.0.1", ServerPort))
				return true;
		} catch (System.Net.Sockets.SocketException) {
			return false;
		}
	}

	[Fact]
	public void EncryptManagerRoundTripsAndRefusesWhatIsNotBase64()
	{
		EncryptManager manager = EncryptManager.getInstance();
		// Round trips include the empty string and non-ASCII text. Encoding must change its input,
		// and input that is not base64 throws FormatException.
		foreach (string text in new[] { "", "Mario 1-1", "ăâđ ếố" })
			Assert.Equal(text, manager.decode(manager.encode(text)));
		Assert.NotEqual("Mario", manager.encode("Mario"));
		Assert.Throws<FormatException>(() => manager.decode("not base64!"));
	}
}
