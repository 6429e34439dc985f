/*
 * Runs the main menu scene. Start restores saved state from PlayerPrefs, chooses which screen,
 * pointer hands and in-app offers to show, and syncs the music and sound toggles. The player
 * browses five vehicles through a wrapping selectedIndex. NextQuad and PreviousQuad change that
 * index, then call QuadFunction to choose between the select and buy buttons from the saved quad2
 * to quad5 flags, and QuadChanger to show the matching model and spec panel. QuadPurchaser spends
 * saved coins to unlock the vehicle on show, and SelectBrn stores it as the player's choice. Apart
 * from PlayerPrefs, the only outside state read is endScreen.EndingBool.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuScreen : MonoBehaviour
{
	/// <summary>
	/// Index of the vehicle on show, 0 to 4. Index i is unlocked by the PlayerPrefs key quad(i+1),
	/// and index 0 needs no key. The index is not saved, so each load starts at 0.
	/// </summary>
	int selectedIndex = 0;
	public GameObject SelectBtn, BuyBtn;
	public Text BuyPrice;
	public Text CoinsTxt;
	public GameObject MusicON, MusicOFF, SoundON, SoundOFF;
	/// <summary>
	/// Quads and QuadSpecs are indexed by selectedIndex and each needs at least five entries,
	/// because QuadChanger touches indexes 0 to 4.
	/// </summary>
	public GameObject[] Quads;
	public GameObject[] QuadSpecs;
	/// <summary>
	/// Four controller buttons; ControlerNumber highlights the one matching the saved controlN
	/// value.
	/// </summary>
	public GameObject [] ContBtn;

	public GameObject MenuScr, LevelScr, SettingScr, QuitScr, LanguageScr;

	public GameObject hand1, hand2, hand3, hand4, hand5, handLang;



	public GameObject InappAds, InappLevels, InappTrucks;
	public AudioSource backgrndMusic;
	void Start()
	{
		// Time scale is global and survives scene loads, so it is reset here in case the gameplay
		// pause left it at 0.001.
		Time.timeScale = 1;

		// Both are called so the buttons and model match selectedIndex before the menu is seen.
		QuadFunction();
		QuadChanger();
		// Writes the stored scheme back and highlights its button; a missing key reads as 0, so
		// the first button is chosen by default.
		ControlerNumber(PlayerPrefs.GetInt("controlN"));
		// onlyone counts launches. A missing key reads 0, so the first run takes this branch and
		// stores 1, the second run stores 2, and every later run falls to the final else.
		if (PlayerPrefs.GetInt("onlyone") == 0)
		{
			PlayerPrefs.SetInt("onlyone", 1);
			MenuScr.SetActive(false);
			SettingScr.SetActive(true);
			LanguageScr.SetActive(true);
			// On the first run the settings and language screens open with the pointer hands shown
			// and the in-app offers hidden; firstfunc moves the hands six seconds later.
			handLang.SetActive(true);
			hand1.SetActive(true);
			hand3.SetActive(true);
			hand4.SetActive(true);
			hand5.SetActive(true);
			Invoke("firstfunc", 6);
			InappAds.SetActive(false);
			InappLevels.SetActive(false);
			InappTrucks.SetActive(false);

		}

		else if(PlayerPrefs.GetInt("onlyone") == 1)
		{
			PlayerPrefs.SetInt("onlyone",2);
			handLang.SetActive(false);
			hand1.SetActive(false);
			hand2.SetActive(false);
			hand3.SetActive(false);
			hand4.SetActive(false);
			hand5.SetActive(false);
			// When endScreen.EndingBool is set, the level list opens directly, and the flag is
			// cleared so it applies to this load only.
			if (endScreen.EndingBool == false)
			{
			MenuScr.SetActive(true);
			LevelScr.SetActive(false);
			}
			else if (endScreen.EndingBool == true)
			{
				MenuScr.SetActive(false);
				LevelScr.SetActive(true);
				endScreen.EndingBool = false;
			}
			InappAds.SetActive(false);
			InappLevels.SetActive(false);
			InappTrucks.SetActive(false);
		}




		else
		{
			if (endScreen.EndingBool == false)
			{
				MenuScr.SetActive(true);
				LevelScr.SetActive(false);
			}
			else if (endScreen.EndingBool == true)
			{
				MenuScr.SetActive(false);
				LevelScr.SetActive(true);
				endScreen.EndingBool = false;
			}

			// Offers appear only from the third run and only once LevelNumber is above 2, and each
			// is shown only while its item is still unowned.
			if(PlayerPrefs.GetInt("LevelNumber") > 2)
			{
				if (PlayerPrefs.GetInt("RemoveAds") == 0)
				{
			InappAds.SetActive(true);
				}

				// The level offer stays while LockNumber is under 35.
				if (PlayerPrefs.GetInt("LockNumber") < 35)
				{
					InappLevels.SetActive(true);
				}

				// The truck offer hides once all four paid vehicles are unlocked.
				if (PlayerPrefs.GetInt("quad2") == 1 && PlayerPrefs.GetInt("quad3") == 1 && PlayerPrefs.GetInt("quad4") == 1 && PlayerPrefs.GetInt("quad5") == 1)
				{
					InappTrucks.SetActive(false);
				}
				else
				{
					InappTrucks.SetActive(true);
				}

			}




		}
		CoinsTxt.text = PlayerPrefs.GetInt("coins").ToString();

		// Music 0 means off, and the toggle icons and the background music object are set to
		// match.
		if (PlayerPrefs.GetInt("Music") == 0)
		{
			MusicOFF.SetActive(true);
			MusicON.SetActive(false);
			backgrndMusic.gameObject.SetActive(false);
		}
		else
		{
			MusicOFF.SetActive(false);
			MusicON.SetActive(true);
			backgrndMusic.gameObject.SetActive(true);
		}



		// For Sound, 0 shows the on icon and leaves AudioListener unpaused; any other value pauses
		// all audio.
		if (PlayerPrefs.GetInt("Sound") == 0)
		{
			SoundOFF.SetActive(false);
			SoundON.SetActive(true);
			AudioListener.pause = false;
		}
		else
		{
			SoundOFF.SetActive(true);
			SoundON.SetActive(false);
			AudioListener.pause = true;
		}

	}



	/// <summary>
	/// Invoked six seconds into the first run, it hides the language and first hands and shows
	/// hand2.
	/// </summary>
	public void firstfunc()
	{
		handLang.SetActive(false);
		hand1.SetActive(false);
		hand2.SetActive(true);
	}

	void Update()
	{
		// GetKey is true on every frame the key is held, so this only ever turns the quit screen
		// on.
		if (ControlFreak2.CF2Input.GetKey(KeyCode.Escape))
		{
			QuitScr.SetActive(true);
		}
	}


	/// <summary>
	/// Sets all four buttons to white, saves i as controlN and paints button i green. i must be 0
	/// to 3, or the array index is out of range.
	/// </summary>
	public void ControlerNumber(int i)
	{

		ContBtn[0].GetComponent<Image>().color = Color.white;
		ContBtn[1].GetComponent<Image>().color = Color.white;
		ContBtn[2].GetComponent<Image>().color = Color.white;
		ContBtn[3].GetComponent<Image>().color = Color.white;

		PlayerPrefs.SetInt("controlN", i);
		ContBtn[i].GetComponent<Image>().color = Color.green;
	}

	/// <summary>
	/// Steps forward and wraps 4 to 0, so 2 becomes 3 and 4 becomes 0. Values outside 0 to 4 are
	/// left unchanged.
	/// </summary>
	public void NextQuad()
	{
		if (selectedIndex == 0)
		{
			selectedIndex = 1;
		}
		else if (selectedIndex == 1)
		{
			selectedIndex = 2;
		}
		else if (selectedIndex == 2)
		{
			selectedIndex = 3;
		}
		else if (selectedIndex == 3)
		{
			selectedIndex = 4;
		}
		else if (selectedIndex == 4)
		{
			selectedIndex = 0;
		}
		QuadFunction();
		QuadChanger();

	}



	/// <summary>
	/// Steps back and wraps 0 to 4, then refreshes the buttons and model the same way NextQuad
	/// does.
	/// </summary>
	public void PreviousQuad()
	{
		if (selectedIndex == 0)
		{
			selectedIndex = 4;
		}



		else if (selectedIndex == 4)
		{
			selectedIndex = 3;
		}
		else if (selectedIndex == 3)
		{
			selectedIndex = 2;
		}
		else if (selectedIndex == 2)
		{
			selectedIndex = 1;
		}
		else if (selectedIndex == 1)
		{
			selectedIndex = 0;
		}
		QuadFunction();
		QuadChanger();
	}



	/// <summary>
	/// Shows only the model and spec panel at selectedIndex and hides the other four of each.
	/// </summary>
	public void QuadChanger()
	{
		if (selectedIndex == 0)
		{
			Quads[0].SetActive(true);
			Quads[1].SetActive(false);
			Quads[2].SetActive(false);
			Quads[3].SetActive(false);
			Quads[4].SetActive(false);
			QuadSpecs[0].SetActive(true);
			QuadSpecs[1].SetActive(false);
			QuadSpecs[2].SetActive(false);
			QuadSpecs[3].SetActive(false);
			QuadSpecs[4].SetActive(false);
		}

		else if (selectedIndex == 1)
		{
			Quads[0].SetActive(false);
			Quads[1].SetActive(true);
			Quads[2].SetActive(false);
			Quads[3].SetActive(false);
			Quads[4].SetActive(false);
			QuadSpecs[0].SetActive(false);
			QuadSpecs[1].SetActive(true);
			QuadSpecs[2].SetActive(false);
			QuadSpecs[3].SetActive(false);
			QuadSpecs[4].SetActive(false);
		}

		else if (selectedIndex == 2)
		{
			Quads[0].SetActive(false);
			Quads[1].SetActive(false);
			Quads[2].SetActive(true);
			Quads[3].SetActive(false);
			Quads[4].SetActive(false);
			QuadSpecs[0].SetActive(false);
			QuadSpecs[1].SetActive(false);
			QuadSpecs[2].SetActive(true);
			QuadSpecs[3].SetActive(false);
			QuadSpecs[4].SetActive(false);
		}

		else if (selectedIndex == 3)
		{
			Quads[0].SetActive(false);
			Quads[1].SetActive(false);
			Quads[2].SetActive(false);
			Quads[3].SetActive(true);
			Quads[4].SetActive(false);
			QuadSpecs[0].SetActive(false);
			QuadSpecs[1].SetActive(false);
			QuadSpecs[2].SetActive(false);
			QuadSpecs[3].SetActive(true);
			QuadSpecs[4].SetActive(false);
		}

		else if (selectedIndex == 4)
		{
			Quads[0].SetActive(false);
			Quads[1].SetActive(false);
			Quads[2].SetActive(false);
			Quads[3].SetActive(false);
			Quads[4].SetActive(true);
			QuadSpecs[0].SetActive(false);
			QuadSpecs[1].SetActive(false);
			QuadSpecs[2].SetActive(false);
			QuadSpecs[3].SetActive(false);
			QuadSpecs[4].SetActive(true);
		}

	}

	/// <summary>
	/// Index 0 always gets the select button. Indexes 1 to 4 show the buy button, priced at 25,000
	/// times the index, until their quad key is 1.
	/// </summary>
	public void QuadFunction()
	{
		if (selectedIndex == 0)
		{
			SelectBtn.SetActive(true);
			BuyBtn.SetActive(false);
		}

		else if (selectedIndex == 1)
		{
			if (PlayerPrefs.GetInt("quad2") == 0)
			{
				SelectBtn.SetActive(false);
				BuyBtn.SetActive(true);
				BuyPrice.text = "Buy in 25,000 coins";
			}
			else
			{
				SelectBtn.SetActive(true);
				BuyBtn.SetActive(false);
			}
		}

		else if (selectedIndex == 2)
		{
			if (PlayerPrefs.GetInt("quad3") == 0)
			{
				SelectBtn.SetActive(false);
				BuyBtn.SetActive(true);
				BuyPrice.text = "Buy in 50,000 coins";
			}
			else
			{
				SelectBtn.SetActive(true);
				BuyBtn.SetActive(false);
			}
		}

		else if (selectedIndex == 3)
		{
			if (PlayerPrefs.GetInt("quad4") == 0)
			{
				SelectBtn.SetActive(false);
				BuyBtn.SetActive(true);
				BuyPrice.text = "Buy in 75,000 coins";
			}
			else
			{
				SelectBtn.SetActive(true);
				BuyBtn.SetActive(false);
			}
		}

		else if (selectedIndex == 4)
		{
			if (PlayerPrefs.GetInt("quad5") == 0)
			{
				SelectBtn.SetActive(false);
				BuyBtn.SetActive(true);
				BuyPrice.text = "Buy in 100,000 coins";
			}
			else
			{
				SelectBtn.SetActive(true);
				BuyBtn.SetActive(false);
			}
		}
	}




	/// <summary>
	/// Saves selectedIndex under player. It relies on QuadFunction having shown the select button
	/// only for unlocked vehicles.
	/// </summary>
	public void SelectBrn()
	{
		PlayerPrefs.SetInt("player", selectedIndex);
	}

	/// <summary>
	/// Charges the price for indexes 1 to 4 when coins cover it. For example, 30,000 coins at index
	/// 1 leaves 5,000, sets quad2 to 1 and switches to the select button. With too few coins, the
	/// buy label gains a warning and nothing is saved. Index 0 changes nothing.
	/// </summary>
	public void QuadPurchaser()
	{
		if (selectedIndex == 1)
		{
			if (PlayerPrefs.GetInt("coins") >= 25000)
			{
				SelectBtn.SetActive(true); BuyBtn.SetActive(false);
				PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 25000);
				PlayerPrefs.SetInt("quad2", 1);
			}
			else
			{
				SelectBtn.SetActive(false);
				BuyBtn.SetActive(true);
				BuyPrice.text = "Not Enough Coins! Buy in 25,000 coins";
			}
		}

		else if (selectedIndex == 2)
		{
			if (PlayerPrefs.GetInt("coins") >= 50000)
			{
				SelectBtn.SetActive(true); BuyBtn.SetActive(false);
				PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 50000);
				PlayerPrefs.SetInt("quad3", 1);
			}
			else
			{
				SelectBtn.SetActive(false);
				BuyBtn.SetActive(true);
				BuyPrice.text = "Not Enough Coins! Buy in 50,000 coins";
			}
		}

		else if (selectedIndex == 3)
		{
			if (PlayerPrefs.GetInt("coins") >= 75000)
			{
				SelectBtn.SetActive(true); BuyBtn.SetActive(false);
				PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 75000);
				PlayerPrefs.SetInt("quad4", 1);
			}
			else
			{
				SelectBtn.SetActive(false);
				BuyBtn.SetActive(true);
				BuyPrice.text = "Not Enough Coins! Buy in 75,000 coins";
			}
		}


		else if (selectedIndex == 4)
		{
			if (PlayerPrefs.GetInt("coins") >= 100000)
			{
				SelectBtn.SetActive(true); BuyBtn.SetActive(false);
				PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 100000);
				PlayerPrefs.SetInt("quad5", 1);
			}
			else
			{
				SelectBtn.SetActive(false);
				BuyBtn.SetActive(true);
				BuyPrice.text = "Not Enough Coins! Buy in 100,000 coins";
			}
		}
		// Refreshes the coin display after either outcome.
		CoinsTxt.text = PlayerPrefs.GetInt("coins").ToString();
	}



	/// <summary>
	/// Flips the saved Music value between 0 and 1, along with the music object and icons. Any
	/// stored value other than 0 is treated as on and becomes 0.
	/// </summary>
	public void MusicBtn()
	{
		if (PlayerPrefs.GetInt("Music") == 0)
		{
			MusicOFF.SetActive(false);
			MusicON.SetActive(true);
			PlayerPrefs.SetInt("Music", 1);
			backgrndMusic.gameObject.SetActive(true);
		}
		else
		{
			MusicOFF.SetActive(true);
			MusicON.SetActive(false);
			PlayerPrefs.SetInt("Music", 0);
			backgrndMusic.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Flips Sound between 0 and 1. A value of 1 pauses AudioListener, which silences all audio,
	/// and 0 resumes it.
	/// </summary>
	public void SoundBtn()
	{
		if (PlayerPrefs.GetInt("Sound") == 0)
		{
			SoundOFF.SetActive(true);
			SoundON.SetActive(false);
			PlayerPrefs.SetInt("Sound", 1);
			AudioListener.pause = true;
		}
		else
		{
			SoundOFF.SetActive(false);
			SoundON.SetActive(true);
			PlayerPrefs.SetInt("Sound", 0);
			AudioListener.pause = false;
		}
	}
}
