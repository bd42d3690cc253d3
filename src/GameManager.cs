/*
 * Runs one round of the Gameplay scene. Start fades the black cover out, plays the get-ready
 * sequence only on a session's first round, spawns the first obstacle and loads an interstitial.
 * Update then turns elapsed time into a distance score once scoring is on. SpawnObstacles moves
 * the spawner up and adds obstacles, and Fail ends the round, shows the fail panel, saves the best
 * score and shows the interstitial on every fifth death. Achievements, the leaderboard and
 * screenshot sharing go through the Social API and Android intents.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class GameManager : MonoBehaviour {
	//OBSTACLE
	public static GameManager instance;

	/// <summary>
	/// Prefabs picked at random by SpawnObstacles; the array must not be empty.
	/// </summary>
	public GameObject[] instantiateObstacle;
	bool startGame = false;
	GameObject player;
	//UI
	public float high = 0;
	float distance = 0;
	public TextMesh highText, yourScore, bestScore;
	public GameObject FailUI;

	public GameObject PauseUI;
	//ex Save
	bool scoring = false;
    bool GameOver;
    //partikel
    public GameObject ring, partikelDie;
    //getready
    public GameObject getReady1, getReady2, BgGetReady;
    //black Ui for change scene
    public GameObject black;
    //instruction. scene havent play
    public GameObject Instruksi;
	//SFX
	public GameObject[] SFX;
	/// <summary>
	/// Guards Fail so that its death sound and death count happen once per round.
	/// </summary>
	bool gameSoundEnd = true;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {

        StartCoroutine(FadeOut(black, 1, 0));

        if (!Global.Starting)
        {
            // The get-ready background fades to 0.75 alpha only on a session's first round,
            // matching the countdown in getReady.
            StartCoroutine(FadeIn2(BgGetReady, 0.5f, 0.5f));
        }

        StartCoroutine("getReady");
		// Restores normal time, because PlayAgain reloads this scene without resetting the
		// near-zero timeScale that Pause sets.
		ResumePause ();
		// The first spawn happens at the spawner's current position and does not start scoring.
		SpawnObstacles();
        GameOver = false;
		player = GameObject.FindWithTag("Player");
        Instruksi.SetActive(false);

        // A fresh interstitial is requested each round so that ShowBigAd can find a loaded one
        // after a death.
        CreateBigAd();
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameOver ) {
			if (scoring == true) {
				// Distance grows by one metre per second of scaled time; the score is that distance
				// rounded to hundredths. Example: 12.3467 becomes 12.35.
				distance += Time.deltaTime;
				high = Mathf.Round (distance * 100) / 100;
				highText.text = high.ToString () + " M";

				AchievementUnlocked();
			}
		}

		// Escape returns to the main menu from any state, including pause or fail.
		if (Input.GetKeyUp(KeyCode.Escape)) {
			MainMenu();
		}
	}


	public void SpawnObstacles() {
		// Every call after the first moves the spawner 25 units up before spawning and switches
		// scoring on, so distance starts counting from the second spawn.
		if (startGame == true) {
			gameObject.transform.Translate(0,25,0);
			scoring = true;
		}

		GameObject obs = Instantiate(instantiateObstacle[Random.Range (0,instantiateObstacle.Length)], transform.position, Quaternion.identity) as GameObject;
		Destroy (obs, 30f);
		startGame = true;
	}


	void PlayAgain() { 
		Application.LoadLevel ("Gameplay");
	}

	void ExitGame () {
		Application.Quit ();
		print ("Exit");
	}

	void MainMenu () {
		// Time is reset first so that the menu does not inherit a paused timeScale.
		Time.timeScale = 1;
		Application.LoadLevel ("MainMenu");
	}

	//UI ketika mati/fail
	public void Fail () {
		// Unlocked achievement Die
		Social.ReportProgress("<ACHIEVEMENT_ID_02>", 100, (bool success) => {
			//okay we waited for you to return.
		});

		//SFX
		if (gameSoundEnd) {
			if (Global.SfxCondition) {
				SFX [3].GetComponent<AudioSource> ().Play ();
			}
			// Global.Interstitial counts deaths across rounds and is reset only when the
			// interstitial is scheduled.
			Global.Interstitial++;

			print(Global.Interstitial);

			gameSoundEnd = false;
		}

		//GAME UI
		GameOver = true;
        ring.SetActive(false);
        partikelDie.SetActive(true);
        Invoke("invokeFailUI", 1.5f);

        //IKLAN BESAR
        if (Global.Interstitial >= 5)
        {
            Invoke("ShowBigAd", 1.2f);
            Global.Interstitial = 0;
        }
	}

	//FAILUI for deducted from die
    void invokeFailUI()
    {
        
        FailUI.SetActive(true);
		
        yourScore.text = high.ToString() + " M";
        // Ties also count: a score equal to the stored best (0 when none exists) is saved again
        // and reported.
        if (high >= PlayerPrefs.GetFloat("bestScore", 0))
        {
            PlayerPrefs.SetFloat("bestScore", high);
			// The leaderboard takes an integer in hundredths of a metre, so 12.35 is sent as 1235.
			Social.ReportScore(Mathf.RoundToInt(high*100), "<LEADERBOARD_ID>", (bool success) => {
			});
        }
        bestScore.text = PlayerPrefs.GetFloat("bestScore", 0).ToString() + " M";
    }

	void ResumePause() {
		Time.timeScale = 1;
		PauseUI.SetActive(false);
	}

	void Pause() {
		PauseUI.SetActive(true);
		// Pause uses a tiny timeScale rather than 0, so scaled time and the distance score still
		// creep forward.
		Time.timeScale = 0.0001f;
	}

    //GetReady
    IEnumerator getReady()
    {
        // The countdown runs only while Global.Starting is false; it is set true at the end, so
        // later rounds skip straight to the music.
        if (!Global.Starting)
        {
            yield return new WaitForSeconds (1f);
            // getReady1 drops with a bounce to local (0, 0, 15.55) over half a second.
            HOTween.To(getReady1.transform, 0.5f, new TweenParms().
                Prop("localPosition", new Vector3(0, 0, 15.55f)).Ease(EaseType.EaseOutBounce));
            //SFX getready1
			if (Global.SfxCondition) {
				SFX[0].GetComponent<AudioSource>().Play();}

            yield return new WaitForSeconds(1.5f);

            StartCoroutine(FadeOut(getReady1, 0.5f, 0f));
            HOTween.To(getReady2.transform, 0.5f, new TweenParms().
                Prop("localPosition", new Vector3(0, 0, 15.55f)).Ease(EaseType.EaseOutBounce));
            //SFX getready2
			if (Global.SfxCondition) {
				SFX[1].GetComponent<AudioSource>().Play();}

            yield return new WaitForSeconds(1.5f);

            StartCoroutine(FadeOut(getReady2, 0.5f, 0f));
            StartCoroutine(FadeOut(BgGetReady, 0.5f, 0f));
            // Instruksi fades in over half a second while its fade-out waits 2 seconds, so it
            // stays visible briefly before disappearing.
            StartCoroutine(FadeIn(Instruksi, 0.5f, 0f));
            StartCoroutine(FadeOut(Instruksi, 0.5f, 2f));
        }
        // SFX index 2 is the music track; indices 0 and 1 are the two get-ready sounds and 3 is
        // the death sound, so the array needs at least four entries.
        if (Global.BgmCondition)
        {
			SFX[2].GetComponent<AudioSource> ().Play();
        }
        
        Global.Starting = true;
    }

    IEnumerator FadeIn(GameObject go, float time, float delay)
    {
        yield return new WaitForSeconds(delay);
        // Alpha rises by 1/time per second; with time 0.5 the rate is 2, so the fade lasts about
        // half a second.
        float rate = 1 / time;
        go.SetActive(true);
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        // This list includes go's own renderer, and each entry takes the root renderer's colour
        // with the shared alpha.
        SpriteRenderer[] chs = go.GetComponentsInChildren<SpriteRenderer>();

        if (sr != null)
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0);

        if (chs != null)
        {
            foreach (SpriteRenderer ch in chs)
            {
                ch.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0);
            }
        }
        
        float temp = 0;
        while (sr.color.a < 1)
        {
            yield return null;
            temp += rate * Time.deltaTime;
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, temp);
            foreach (SpriteRenderer ch in chs)
            {
                ch.color = new Color(sr.color.r, sr.color.g, sr.color.b, temp);
            }
        }
    }

    IEnumerator FadeOut(GameObject go, float time, float delay)
    {
        yield return new WaitForSeconds(delay);
        float rate = 1 / time;
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        SpriteRenderer[] chs = go.GetComponentsInChildren<SpriteRenderer>();

        if (sr != null)
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 1);

        if (chs != null)
        {
            foreach (SpriteRenderer ch in chs)
            {
                ch.color = new Color(sr.color.r, sr.color.g, sr.color.b, 1);
            }
        }

        float temp = 1;
        while (sr.color.a > 0)
        {
            yield return null;
            temp -= rate * Time.deltaTime;
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, temp);
            foreach (SpriteRenderer ch in chs)
            {
                ch.color = new Color(sr.color.r, sr.color.g, sr.color.b, temp);
            }
        }

        go.SetActive(false);
    }

    IEnumerator FadeIn2(GameObject go, float time, float delay)
    {
        yield return new WaitForSeconds(delay);
        float rate = 1 / time;
        go.SetActive(true);
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        SpriteRenderer[] chs = go.GetComponentsInChildren<SpriteRenderer>();

        if (sr != null)
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0);

        if (chs != null)
        {
            foreach (SpriteRenderer ch in chs)
            {
                ch.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0);
            }
        }

        float temp = 0;
        // Unlike FadeIn, this stops at 0.75 alpha and leaves the object partly see-through; with
        // time 0.5 that takes about 0.375 seconds.
        while (sr.color.a < 0.75f)
        {
            yield return null;
            temp += rate * Time.deltaTime;
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, temp);
            foreach (SpriteRenderer ch in chs)
            {
                ch.color = new Color(sr.color.r, sr.color.g, sr.color.b, temp);
            }
        }
    }


	//ACHIEVEMENT
	void AchievementUnlocked()
	{
		// The saved Achievement value is the highest distance tier reported, or 0 when absent.
		// Each tier needs high strictly above its threshold and a saved value below the tier
		// number, so a score of exactly 10.00 unlocks nothing.
		if (high>10 && PlayerPrefs.GetInt("Achievement")<1) {
			// The tier is saved only when the report's callback runs, so until then the same
			// report can be sent again on later frames.
			Social.ReportProgress("<ACHIEVEMENT_ID_03>", 100, (bool success) =>  {
				PlayerPrefs.SetInt("Achievement", 1);
			});
		} 
		
		if (high>20 && PlayerPrefs.GetInt("Achievement")<2) {
			Social.ReportProgress("<ACHIEVEMENT_ID_04>", 100, (bool success) => {
				PlayerPrefs.SetInt("Achievement", 2);
			});
		} 
		
		if (high>30 && PlayerPrefs.GetInt("Achievement")<3) {
			Social.ReportProgress("<ACHIEVEMENT_ID_05>", 100, (bool success) => {
				PlayerPrefs.SetInt("Achievement", 3);
			});
		} 
		
		if (high>40 && PlayerPrefs.GetInt("Achievement")<4) {
			Social.ReportProgress("<ACHIEVEMENT_ID_06>", 100, (bool success) => {
				PlayerPrefs.SetInt("Achievement", 4);
			});
		} 
		
		if (high>50 && PlayerPrefs.GetInt("Achievement")<5) {
			Social.ReportProgress("<ACHIEVEMENT_ID_07>", 100, (bool success) => {
				PlayerPrefs.SetInt("Achievement", 5);
			});
		} 
		
		if (high>75 && PlayerPrefs.GetInt("Achievement")<6) {
			Social.ReportProgress("<ACHIEVEMENT_ID_08>", 100, (bool success) => {
				PlayerPrefs.SetInt("Achievement", 6);
			});
		} 
		
		if (high>100 && PlayerPrefs.GetInt("Achievement")<7) {
			Social.ReportProgress("<ACHIEVEMENT_ID_09>", 100, (bool success) => {
				PlayerPrefs.SetInt("Achievement", 7);
			});
		} 
		
		if (high>150 && PlayerPrefs.GetInt("Achievement")<8) {
			Social.ReportProgress("<ACHIEVEMENT_ID_10>", 100, (bool success) => {
				PlayerPrefs.SetInt("Achievement", 8);
			});
		} 
		
		if (high>200 && PlayerPrefs.GetInt("Achievement")<9) {
			Social.ReportProgress("<ACHIEVEMENT_ID_11>", 100, (bool success) => {
				PlayerPrefs.SetInt("Achievement", 9);
			});
		} 
		
		if (high>250 && PlayerPrefs.GetInt("Achievement")<10) {
			Social.ReportProgress("<ACHIEVEMENT_ID_12>", 100, (bool success) => {
				PlayerPrefs.SetInt("Achievement", 10);
			});
		}
	}



	// IKLAN BESAR
	public void CreateBigAd() {
		inter = new GoogleMobileAds.Api.InterstitialAd ("<INTERSTITIAL_AD_UNIT_ID>");
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder ().Build ();
		inter.LoadAd (request);
	}
	//iklan final
	public void ShowBigAd() {
		// Only a loaded interstitial is shown; no new one is requested until the next round's
		// Start.
		if (inter.IsLoaded ()) {
			inter.Show();
		}
	}


	//SCREENSHOT

	void Share()
	{
		// isProcessing stops a second share from starting while one is in progress.
		if (!isProcessing) { 
			StartCoroutine("ShareScreenshot");
		}
	}

	GoogleMobileAds.Api.InterstitialAd inter;
	bool isProcessing = false;

	public IEnumerator ShareScreenshot() {
		isProcessing = true;

		// The shared text uses the saved best score, not this round's distance.
		float highValue = PlayerPrefs.GetFloat ("bestScore");

		// wait for graphics to render
		yield return new WaitForEndOfFrame();

		// create the texture
		Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		// ReadPixels copies the whole screen from the frame just rendered into the texture, and
		// Apply uploads it before PNG encoding.
		screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();

		byte[] dataToSave = screenTexture.EncodeToPNG();
		Destroy(screenTexture);

		// save the file
		string destination = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		System.IO.File.WriteAllBytes(destination,dataToSave);
		
		if(!Application.isEditor)
		{
			//share to sosmed
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "I just got " + highValue +" m jump #Test by @elletra. Let's see if you can beat me!" );
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Select application to share");
			currentActivity.Call("startActivity", jChooser);
		}
		
		// The flag clears as soon as the chooser is launched, not when sharing finishes.
		isProcessing = false;
	}

}
