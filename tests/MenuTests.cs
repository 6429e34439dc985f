/*
 * Drives the menu scene through Host and checks what its script shows and what it saves. Each test
 * builds a fresh Host, wipes the saved values, sets the keys it needs, then loads "Menu" and runs
 * clicks, keys and waits through Host.Do. The assertions read the script's fields directly or
 * match parts of the one-line screen text. Because the engine's state is static, the constructor
 * must reset it before every test.
 */
using UnityEngine;
using Xunit;

// The engine's state is static, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
	readonly Host host = new Host();

	public MenuTests()
	{
		// Empties the values and deletes the file, so every key the test does not set reads 0 as
		// on a first run.
		PlayerPrefs.DeleteAll();
		// A static that survives between tests, so a race return set by one test would otherwise
		// open the level list in the next.
		endScreen.EndingBool = false;
	}

	MenuScreen Menu()
	{
		return (MenuScreen)host.Script;
	}

	[Fact]
	public void FirstRunShowsHintsAndSwapsInHintTwoAfterSixSeconds()
	{
		host.Load("Menu");
		MenuScreen menu = Menu();
		Assert.True(menu.SettingScr.activeSelf && menu.LanguageScr.activeSelf && menu.handLang.activeSelf);
		Assert.True(menu.hand1.activeSelf && menu.hand3.activeSelf && menu.hand4.activeSelf && menu.hand5.activeSelf);
		Assert.False(menu.MenuScr.activeSelf || menu.hand2.activeSelf || menu.InappAds.activeSelf || menu.InappLevels.activeSelf || menu.InappTrucks.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("onlyone"));

		// 5.9 seconds is Math.Round(5.9 / 0.02) = 295 frames, short of the six-second swap. The
		// 0.1 that follows adds 5 frames, making 300.
		host.Do("wait 5.9");
		Assert.False(menu.hand2.activeSelf);
		host.Do("wait 0.1");
		Assert.True(menu.hand2.activeSelf);
		Assert.False(menu.hand1.activeSelf || menu.handLang.activeSelf);
	}

	[Fact]
	public void LaterRunsRestoreTheSavedStateAndOpenTheLevelListAfterARace()
	{
		PlayerPrefs.SetInt("onlyone", 1);
		PlayerPrefs.SetInt("coins", 1200);
		PlayerPrefs.SetInt("Music", 1);
		PlayerPrefs.SetInt("Sound", 1);
		PlayerPrefs.SetInt("controlN", 2);
		endScreen.EndingBool = true;
		Time.timeScale = 0.001f;
		host.Load("Menu");
		MenuScreen menu = Menu();
		Assert.Equal(2, PlayerPrefs.GetInt("onlyone"));
		Assert.True(menu.LevelScr.activeSelf);
		Assert.False(menu.MenuScr.activeSelf || endScreen.EndingBool);
		Assert.Equal("1200", menu.CoinsTxt.text);
		// Saved Music 1 turns the music on, while saved Sound 1 shows SoundOFF and pauses the
		// listener.
		Assert.True(menu.MusicON.activeSelf && menu.backgrndMusic.gameObject.activeSelf && menu.SoundOFF.activeSelf && AudioListener.pause);
		// Color is a struct, so Equal compares r, g, b and a field by field.
		Assert.Equal(Color.green, menu.ContBtn[2].GetComponent<UnityEngine.UI.Image>().color);
		Assert.Equal(1, Time.timeScale);

		// EndingBool was cleared by the first load, so a second load opens the main menu instead
		// of the level list.
		host.Load("Menu");
		Assert.True(Menu().MenuScr.activeSelf);
		Assert.False(Menu().LevelScr.activeSelf);
	}

	[Theory]
	[InlineData(2, 0, 0, 0, false, false, false)]
	[InlineData(3, 0, 34, 0, true, true, true)]
	[InlineData(3, 1, 35, 1, false, false, false)]
	public void StoreOffersShowAfterLevelTwoWhilePurchasesAreOutstanding(int levelNumber, int removeAds, int lockNumber, int quadsOwned, bool ads, bool levels, bool trucks)
	{
		// "onlyone" at 2 skips the first-run hints, so only the store offers vary between rows.
		PlayerPrefs.SetInt("onlyone", 2);
		PlayerPrefs.SetInt("LevelNumber", levelNumber);
		PlayerPrefs.SetInt("RemoveAds", removeAds);
		PlayerPrefs.SetInt("LockNumber", lockNumber);
		for (int quad = 2; quad <= 5; quad++)
		{
			PlayerPrefs.SetInt("quad" + quad, quadsOwned);
		}
		host.Load("Menu");
		Assert.Equal(ads, Menu().InappAds.activeSelf);
		Assert.Equal(levels, Menu().InappLevels.activeSelf);
		Assert.Equal(trucks, Menu().InappTrucks.activeSelf);
	}

	[Fact]
	public void PickerWrapsThroughTheFiveVehiclesShowingSelectOrBuy()
	{
		// Owning "quad3" makes the third vehicle, index 2, show Select instead of Buy.
		PlayerPrefs.SetInt("quad3", 1);
		host.Load("Menu");
		MenuScreen menu = Menu();
		host.Do("click PreviousQuad");
		// From the first vehicle, PreviousQuad wraps to index 4. The expected text lists the
		// active objects in the order Screen walks the script's fields.
		Assert.Contains("shown: BuyBtn MusicOFF SoundON Quads[4] QuadSpecs[4] SettingScr", host.Screen());
		Assert.Equal("Buy in 100,000 coins", menu.BuyPrice.text);
		host.Do("click NextQuad");
		Assert.True(menu.Quads[0].activeSelf && menu.SelectBtn.activeSelf && !menu.BuyBtn.activeSelf);
		host.Do("click NextQuad");
		host.Do("click NextQuad");
		Assert.True(menu.Quads[2].activeSelf && menu.QuadSpecs[2].activeSelf && menu.SelectBtn.activeSelf);
		Assert.False(menu.Quads[0].activeSelf || menu.QuadSpecs[0].activeSelf || menu.BuyBtn.activeSelf);
	}

	[Fact]
	public void PurchaserBuysTheShownVehicleOnlyWhenCoinsSuffice()
	{
		PlayerPrefs.SetInt("coins", 60000);
		host.Load("Menu");
		MenuScreen menu = Menu();
		// Two NextQuad clicks reach index 2, whose key is "quad3". 60000 coins less the price
		// leaves 10000, a price of 50,000.
		host.Do("click NextQuad");
		host.Do("click NextQuad");
		host.Do("click QuadPurchaser");
		Assert.Equal(10000, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("quad3"));
		Assert.Equal("10000", menu.CoinsTxt.text);
		Assert.True(menu.SelectBtn.activeSelf && !menu.BuyBtn.activeSelf);

		host.Do("click NextQuad");
		// The fourth vehicle costs 75,000, more than the 10000 left, so coins and "quad4" stay
		// unchanged.
		host.Do("click QuadPurchaser");
		Assert.Equal("Not Enough Coins! Buy in 75,000 coins", menu.BuyPrice.text);
		Assert.Equal(10000, PlayerPrefs.GetInt("coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("quad4"));
		Assert.True(menu.BuyBtn.activeSelf && !menu.SelectBtn.activeSelf);
	}

	[Fact]
	public void SelectSavesTheShownVehicle()
	{
		host.Load("Menu");
		host.Do("click PreviousQuad");
		host.Do("click SelectBrn");
		// The fifth vehicle is saved as its index, 4.
		Assert.Equal(4, PlayerPrefs.GetInt("player"));
	}

	[Fact]
	public void MusicButtonTurnsMusicOnAndOff()
	{
		host.Load("Menu");
		host.Do("click MusicBtn");
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.True(Menu().MusicON.activeSelf && Menu().backgrndMusic.gameObject.activeSelf);
		// The suffix shows the music entry is the last field-driven entry before timeScale and
		// sound.
		Assert.EndsWith("| music off | timeScale 1 | sound on", host.Do("click MusicBtn"));
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.True(Menu().MusicOFF.activeSelf);
	}

	[Fact]
	public void SoundButtonPausesAndResumesAllAudio()
	{
		host.Load("Menu");
		host.Do("click SoundBtn");
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.True(AudioListener.pause && Menu().SoundOFF.activeSelf);
		host.Do("click SoundBtn");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.False(AudioListener.pause || Menu().SoundOFF.activeSelf);
	}

	[Fact]
	public void ControlChoiceHighlightsOnlyThatButtonAndIsSaved()
	{
		host.Load("Menu");
		// The trailing 3 is parsed as the click method's int argument. A green image appears in
		// the screen as " | green NAME".
		Assert.Contains("| green ContBtn[3] |", host.Do("click ControlerNumber 3"));
		Assert.DoesNotContain("ContBtn[0] |", host.Screen());
		Assert.Equal(3, PlayerPrefs.GetInt("controlN"));
	}

	[Fact]
	public void EscapeOpensTheQuitScreen()
	{
		host.Load("Menu");
		// Five frames run before Escape, so any Update-time setup is done and the quit screen is
		// still hidden.
		host.Do("wait 0.1");
		Assert.False(Menu().QuitScr.activeSelf);
		host.Do("key Escape");
		Assert.True(Menu().QuitScr.activeSelf);
	}
}
