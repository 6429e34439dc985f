/*
 * Runs the gameplay scene's setup, countdown and pause menu. Awake applies the saved sound and
 * music choices, activates the current level object, and sets skybox and sun by LevelNumber
 * through LevelStarter. Unless ads are removed, Awake also loads an AdMob interstitial, and
 * functhree drops the loading canvas 0.2 seconds later. Update handles pause and shortcut keys,
 * counts down a 160-second timer and shows the vehicle speed from the RTCTankController. When time
 * runs out, Lose schedules the Ending scene; the restart and lose paths show an interstitial or a
 * Unity ad when one is available.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ControlFreak2;
using GoogleMobileAds.Api;

public class Pause : MonoBehaviour
{											 
	public GameObject PauseSetting;
	
	/// <summary>
	/// Level objects. LevelNumber n activates level[n-1], so the array needs one entry per level
	/// from 1 upward.
	/// </summary>
	public GameObject[] level;
	public Canvas LoadingPanl;
	public AudioSource backgrndMusic;
	void Awake()
	{
		// Time scale persists across scenes, so a pause from the previous play would otherwise
		// carry over.
		Time.timeScale = 1;
		LoadingPanl.enabled = true;

		// Sound 0 leaves AudioListener running; any other value pauses all audio.
		if (PlayerPrefs.GetInt("Sound") == 0)
		{
			AudioListener.pause = false;

		}
		else
		{
			AudioListener.pause = true;
		}
		if (PlayerPrefs.GetInt("Music") == 0)
		{
			backgrndMusic.gameObject.SetActive(false);
		}
		else
		{
			backgrndMusic.gameObject.SetActive(true);
		}

		// Level 0 has no level object and only gets the sunny sky, which LevelStarter then sets
		// again.
		if (PlayerPrefs.GetInt("LevelNumber") == 0)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else
		{
			level[PlayerPrefs.GetInt("LevelNumber") - 1].SetActive(true);
		}

		// Applies the per-level sky and light, then writes the stored controlN back unchanged.
		LevelStarter();
			ControlerNumber(PlayerPrefs.GetInt("controlN"));
		// functhree is delayed 0.2 seconds on the time scale just reset to 1, so the loading
		// canvas covers those first 0.2 seconds.
		Invoke("functhree",0.2f);
		// With ads removed, no interstitial is created and interstitial stays null; UnityAdmobAds
		// checks the same key before touching it.
		if (PlayerPrefs.GetInt("RemoveAds") == 0)
		{
		RequestInterstitial();
		}

	}


	/// <summary>
	/// Ends loading. On the first gameplay ever (gameplaystart missing, read as 0) it shows the
	/// instruction panel and stores 1; later runs go straight to the counter panel and the five
	/// Quad objects.
	/// </summary>
	public void functhree()
	{
		LoadingPanl.enabled = false;


		if (PlayerPrefs.GetInt("gameplaystart") == 0)
		{
			PlayerPrefs.SetInt("gameplaystart", 1);
			InstructionPanel.SetActive(true);
			TransparentPanel.SetActive(true);
		}
		else
		{
			CounterPanel.SetActive(true);
			Quad1.SetActive(true);
			Quad2.SetActive(true);
			Quad3.SetActive(true);
			Quad4.SetActive(true);
			Quad5.SetActive(true);
		}

	}


	/// <summary>
	/// Prefers a loaded AdMob interstitial and falls back to a ready Unity Ads placement; if
	/// neither is ready, nothing is shown.
	/// </summary>
	public void UnityAdmobAds()
	{
		if (PlayerPrefs.GetInt("RemoveAds") == 0)
		{
			if (interstitial.IsLoaded())
			{
				interstitial.Show();
			}
			    else if (UnityEngine.Advertisements.Advertisement.IsReady())
			    {
			    UnityEngine.Advertisements.Advertisement.Show();
			    }
		}
	}


	/// <summary>
	/// Created by RequestInterstitial, and destroyed when replaced or when this object is
	/// destroyed.
	/// </summary>
	private InterstitialAd interstitial;
	string adUnitInterstitial = "ADMOB_INTERSTITIAL_AD_UNIT_ID";
	private AdRequest CreateAdRequest()
	{
		// A default request with no extra settings.
		return new AdRequest.Builder().Build();
	}
	private void RequestInterstitial()
	{
		// Clean up the old ad before loading a new one.
		if (this.interstitial != null)
		{
			this.interstitial.Destroy();
		}

		this.interstitial = new InterstitialAd(adUnitInterstitial);

		// Load the interstitial with the request.
		this.interstitial.LoadAd(this.CreateAdRequest());
	}

	void OnDestroy()
	{
		// The scene is left, so its interstitial goes with it.
		if (this.interstitial != null)
		{
			this.interstitial.Destroy();
		}
	}





	/// <summary>
	/// Seconds left in the level, reduced each frame by scaled frame time.
	/// </summary>
	float totalTime = 160f;
	public Text timer;
	/// <summary>
	/// timeroff stops the countdown after expiry, and expired guards the one-time expiry actions.
	/// </summary>
	bool timeroff;

	public GameObject TimesText;
	bool expired;


	public Material SkyboxNight, SkyboxSunny, SkyboxRainy;
	public Light sun;
	public GameObject RainStart;





	public GameObject InstructionPanel, TransparentPanel, CounterPanel;

	public GameObject Quad1, Quad2, Quad3, Quad4, Quad5;


	public Text SpeedTxt;
	public Image SpeedImg;
public RTCTankController rtchere;




	/// <summary>
	/// Escape pauses, E resumes, R restarts and M returns to the menu. GetKey is true on every
	/// frame a key is held.
	/// </summary>
	void Update()
	{
		if (ControlFreak2.CF2Input.GetKey(KeyCode.Escape))
		{
			PauseSetting.SetActive(true);
			Time.timeScale = 0.001f;
		}
		if (ControlFreak2.CF2Input.GetKey(KeyCode.E))
		{
			ResumeBtn();
		}
		if (ControlFreak2.CF2Input.GetKey(KeyCode.R))
		{
			RestartBtn();
		}
		if (ControlFreak2.CF2Input.GetKey(KeyCode.M))
		{
			MenuBtn();
		}


		if (timeroff == false)
		{
			// At the pause time scale of 0.001, deltaTime is tiny, so the clock all but stops
			// while paused.
			totalTime -= Time.deltaTime;
			UpdateLevelTimer(totalTime);
		}
		else
		{
			timer.text = "00:00";
		}


		// The speed text is truncated to whole units, and the gauge fill is speed over 100, so a
		// speed of 50 fills half.
		SpeedTxt.text = ((int)(rtchere.speed)).ToString();
		SpeedImg.fillAmount = (rtchere.speed/100);
	}
	/// <summary>
	/// Splits seconds into an mm:ss label, and rounding the remainder can reach 60, which carries
	/// into the minutes. For example, 119.7 seconds gives 1 minute and 59.7 rounded to 60, shown as
	/// 02:00, while 89.6 seconds shows 01:30. Expiry is judged from the totalTime field.
	/// </summary>
	public void UpdateLevelTimer(float totalSeconds)
	{
		int minutes = Mathf.FloorToInt(totalSeconds / 60f);
		int seconds = Mathf.RoundToInt(totalSeconds % 60f);

		if (seconds == 60)
		{
			seconds = 0;
			minutes += 1;
		}

		// The expired flag makes expiry fire only once, so Lose is scheduled a single time, and timeroff
		// stops the countdown at 00:00.
		if (totalTime < 0 && expired == false)
		{
			expired = true;
			timeroff = true;
			// Lose runs two seconds later, while the times-up text stays on screen.
			Invoke("Lose", 2.0f);
			TimesText.SetActive(true);
			timer.text = "00:00";

		}
		else
		{

			timer.text = minutes.ToString("00") + ":" + seconds.ToString("00");
		}
	}










	/// <summary>
	/// Cycles the saved scheme 0 to 1 to 2 to 3 and back to 0; any other stored value is left as it
	/// is.
	/// </summary>
	public void ControlGameply()
	{
		if (PlayerPrefs.GetInt("controlN") == 0)
		{
			ControlerNumber(1);
		}
		else if (PlayerPrefs.GetInt("controlN") == 1)
		{
			ControlerNumber(2);
		}
		else if (PlayerPrefs.GetInt("controlN") == 2)
		{
			ControlerNumber(3);
		}
		else if (PlayerPrefs.GetInt("controlN") == 3)
		{
			ControlerNumber(0);
		}
	}


	/// <summary>
	/// Only stores the choice in controlN.
	/// </summary>
	public void ControlerNumber(int i)
	{
		PlayerPrefs.SetInt("controlN", i);
	}
	/// <summary>
	/// A time scale of 0.001 slows deltaTime and Invoke delays a thousandfold until ResumeBtn
	/// restores 1.
	/// </summary>
	public void PauseBtn()								  
	{
		Time.timeScale = 0.001f;
		PauseSetting.SetActive(true);
	}


	public void ResumeBtn()
	{
		Time.timeScale = 1;
		PauseSetting.SetActive(false);
	}

	/// <summary>
	/// Reloads the extra scene. LoadScene completes later in the frame, so the ad call and the
	/// loading canvas after it still run.
	/// </summary>
	public void RestartBtn()
	{
		SceneManager.LoadScene("extra");
		UnityAdmobAds();
		LoadingPanl.enabled = true;

	}

	/// <summary>
	/// Records 0 in Player.winlose, shows the loading canvas and loads the Ending scene two seconds
	/// later through LoadSceneJun.
	/// </summary>
	public void Lose()
	{
		Player.winlose = 0;
		LoadingPanl.enabled = true;
		Invoke("LoadSceneJun", 2);
		UnityAdmobAds();

	}
	/// <summary>
	/// The canvas line after the load still runs before the scene switches.
	/// </summary>
	public void LoadSceneJun()
	{
		SceneManager.LoadScene("Ending");
		LoadingPanl.enabled = true;
	}



	/// <summary>
	/// The same reload as RestartBtn, without an ad.
	/// </summary>
	public void RestartTwoBtn()
	{
		SceneManager.LoadScene("extra");
		LoadingPanl.enabled = true;
	}


	/// <summary>
	/// Returns to the menu scene without an ad.
	/// </summary>
	public void MenuBtn()
	{
		SceneManager.LoadScene("Menu");
		LoadingPanl.enabled = true;
	}




	/// <summary>
	/// Picks sky and sun per level: sunny at intensity 1.6, rainy at 0.6 with rain on, and night at
	/// 0.2 with rain on some levels. A value with no branch changes nothing here, and rain is only
	/// ever turned on.
	/// </summary>
	public void LevelStarter()
	{
		if (PlayerPrefs.GetInt("LevelNumber") == 0)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else
		if (PlayerPrefs.GetInt("LevelNumber") == 1)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 2)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 3)
		{
			RenderSettings.skybox = SkyboxRainy;
			sun.intensity = 0.6f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 4)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 5)
		{
			RenderSettings.skybox = SkyboxRainy;
			sun.intensity = 0.6f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 6)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 7)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 8)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 9)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 10)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 11)
		{
			RenderSettings.skybox = SkyboxRainy;
			sun.intensity = 0.6f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 12)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 13)
		{
			RenderSettings.skybox = SkyboxRainy;
			sun.intensity = 0.6f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 14)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 15)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 16)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 17)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 18)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 19)
		{
			RenderSettings.skybox = SkyboxRainy;
			sun.intensity = 0.6f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 20)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 21)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 22)
		{
			RenderSettings.skybox = SkyboxRainy;
			sun.intensity = 0.6f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 23)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 24)
		{
			RenderSettings.skybox = SkyboxRainy;
			sun.intensity = 0.6f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 25)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 26)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 27)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 28)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 29)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 30)
		{
			RenderSettings.skybox = SkyboxRainy;
			sun.intensity = 0.6f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 31)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 32)
		{
			RenderSettings.skybox = SkyboxRainy;
			sun.intensity = 0.6f;
			RainStart.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 33)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 34)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
		}
		else if (PlayerPrefs.GetInt("LevelNumber") == 35)
		{
			RenderSettings.skybox = SkyboxNight;
			sun.intensity = 0.2f;
			RainStart.SetActive(true);
		}

		else if (PlayerPrefs.GetInt("LevelNumber") == 36)
		{
			RenderSettings.skybox = SkyboxSunny;
			sun.intensity = 1.6f;
		}

	}
}
