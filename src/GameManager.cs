/*
 * Runs one round of an endless runner and shows its heads-up display, pause control, end screen
 * and item buttons with Unity's immediate-mode GUI. Start lays out the first track pieces and
 * loads the stored best score and item counts, each checked against a hash from
 * ItsASecretToEverybody. Update turns the player's forward distance into the score. OnGUI draws
 * everything each frame and handles clicks. Public static flags and counters (isPaused, showScore,
 * isDead, stopMovement, coinsTotal, newSpawnPos) are shared with other classes, and static fields
 * survive scene loads, so the retry and title-screen buttons reset them before loading the next
 * scene.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Distance score, one point per 10 world units of forward travel, recomputed every Update.
	/// </summary>
	public static int gameScore = 0;
	public static int coinsTotal = 0;
	/// <summary>
	/// Distance plus coins; set only while the end screen is drawn, and then used for the saved
	/// best score and achievements.
	/// </summary>
	public static int totalScore = 0;

	/// <summary>
	/// Position where the next track piece goes; Start leaves it just past the last starting piece,
	/// and leaving a round resets it to zero.
	/// </summary>
	public static Vector3 newSpawnPos = Vector3.zero;

	public static bool isPaused = false;
    public static bool isDead = false;
    public static bool stopMovement = false;

	public static bool showScore = false;

	public GameObject environmentSpawnerObject;
	public int amountOfStartEnvironments;

	public GameObject[] environment;
	public GameObject player;
    public GameObject playerMesh;
    public Texture defaultSkin;
    public Texture ninjaSkin;
    public Texture pirateSkin;

    public GUIStyle scoreGUIStyle;
	public GUIStyle finalScoreGuiStyle;
	
	public Texture btnPause;
	public Texture btnPlay;

    //Item Buttons & Pause
    public Texture cleanBtnTexture;
    public Texture cleanNoBtnTexture;

    public Texture speedBtnTexture;
    public Texture speedNoBtnTexture;

    public Texture warpBtnTexture;
    public Texture warpNoBtnTexture;

	//End Screen
    public Texture btnTitleScreen;
    public Texture retryBtnTexture;
	
	private char[] gameScoreToCharArray;
	private char[] coinsTotalToCharArray;
	private int highscore;
	private char[] highScoreStringToCharArray;

    //SakuraParticleEffect
	public ParticleSystem SakuraParticleOnScreen;
    [Range(0f, 1f)]
    public float particleEmission = 1f;
	
	public Texture iconCoin;
	
	private Vector3 playerStartPos;
	
	/// <summary>
	/// Starts at 3 so the first piece Start builds uses environment[1]; see the loop in Start.
	/// </summary>
	private int makeEnvironmentSwitch = 3;
	private Vector3 tempPosEnvironment;
	private GameObject instantiatedEnvironment;
	private GameObject tempInstEnvironment;
    private int instantiateEnvironmentIndex;
	
	//Sound effects
	public AudioManager soundEffects;

    //Item placement
    private float charX;

	/// <summary>
	/// Guards the end-screen save so it runs once per loaded scene; being an instance field, it
	/// starts false again after each scene load.
	/// </summary>
	private bool savedScore;

    Texture showPauseButton;

    /// <summary>
    /// Top offset in pixels for the end-screen text rows; chosen from the screen width in Start.
    /// </summary>
    float guiMinimalStartPos;

    /// <summary>
    /// Once true, CheckAchievements reports nothing more for this scene instance.
    /// </summary>
    private bool achievementReported;


	/// <summary>
	/// Reports the highest score tier reached together with every lower tier, at most once. The
	/// first matching branch sets achievementReported, so later checks fail. For example, with
	/// totalScore 1200 the 2500 and 1500 tests fail, the 1000 branch reports 1000, 500 and 250 and
	/// sets the flag, and the 500 and 250 branches are skipped. Below 250 nothing is reported and
	/// the flag stays false. The report callbacks ignore their result.
	/// </summary>
	void CheckAchievements() {
		if (totalScore >= 2500 && !achievementReported) {
			Social.ReportProgress("ACHIEVEMENT_ID_2500", 100.0f, (bool success) => { });
			Social.ReportProgress("ACHIEVEMENT_ID_1500", 100.0f, (bool success) => { });
			Social.ReportProgress("ACHIEVEMENT_ID_1000", 100.0f, (bool success) => { });
			Social.ReportProgress("ACHIEVEMENT_ID_500", 100.0f, (bool success) => { });
			Social.ReportProgress("ACHIEVEMENT_ID_250", 100.0f, (bool success) => { });
			achievementReported = true;
		}
		else if (totalScore >= 1500 && !achievementReported) {
			Social.ReportProgress("ACHIEVEMENT_ID_1500", 100.0f, (bool success) => { });
			Social.ReportProgress("ACHIEVEMENT_ID_1000", 100.0f, (bool success) => { });
			Social.ReportProgress("ACHIEVEMENT_ID_500", 100.0f, (bool success) => { });
			Social.ReportProgress("ACHIEVEMENT_ID_250", 100.0f, (bool success) => { });
			achievementReported = true;
		}
		if (totalScore >= 1000 && !achievementReported) {
			Social.ReportProgress("ACHIEVEMENT_ID_1000", 100.0f, (bool success) => { });
			Social.ReportProgress("ACHIEVEMENT_ID_500", 100.0f, (bool success) => { });
			Social.ReportProgress("ACHIEVEMENT_ID_250", 100.0f, (bool success) => { });
			achievementReported = true;
		}
		if (totalScore >= 500 && !achievementReported) {
			Social.ReportProgress("ACHIEVEMENT_ID_500", 100.0f, (bool success) => { });
			Social.ReportProgress("ACHIEVEMENT_ID_250", 100.0f, (bool success) => { });
			achievementReported = true;
		}
		if (totalScore >= 250 && !achievementReported) {
			Social.ReportProgress("ACHIEVEMENT_ID_250", 100.0f, (bool success) => { });
			achievementReported = true;
		}
	}
	
	//Create a unique code for current score
	int ItsASecretToEverybody(int incomingScore) {
		string combinedString = SystemInfo.deviceUniqueIdentifier + incomingScore + "ItsASecretToEverybody";
		return combinedString.GetHashCode();
	}
	
	
	void Awake() {
		// Score counters are static and keep their values between scene loads, so they are zeroed
		// here before Start or Update reads them.
		Application.targetFrameRate = 60;
		
		gameScore = 0;
		coinsTotal = 0;
		totalScore = 0;
	}
	
	void Start () {
		// Time.timeScale is global and survives scene loads, and the pause button sets it to 0, so
		// each round starts by restoring normal speed.
		Time.timeScale = 1f;

        showPauseButton = btnPause;

        // Screens wider than 1024 px start the end-screen text lower, at 185 px, instead of 70 px.
        if (Screen.width > 1024)
        {
            guiMinimalStartPos = 185;
        }
        else
        {
            guiMinimalStartPos = 70;
        }
		
		TitleScreenBehaviours.pressedStartGame = false;
		
		// Placeholder buffers so OnGUI has arrays to read before Update or the high-score load
		// replace them.
		gameScoreToCharArray = new char[15];
		highScoreStringToCharArray = new char[15];
		coinsTotalToCharArray = new char[15];

		//Particles on screen
		SakuraParticleOnScreen.playOnAwake = false;
		
		playerStartPos = player.transform.position;
		
		// The first piece goes one piece length ahead of the origin. The length is the prefab
		// mesh's bounds height times two, read from environment[0] because the index field still
		// holds its default 0.
		tempPosEnvironment = new Vector3 (0, 0, environment[instantiateEnvironmentIndex].GetComponent<MeshFilter>().sharedMesh.bounds.size.y * 2);

        // Pieces cycle in a fixed pattern. The switch starts at 3, so piece 0 uses environment[1]
        // and the switch resets to 0. It then rises to 1 and 2 while pieces 1 and 2 use
        // environment[0]. At piece 3 it is above 2 again. So pieces 0, 3, 6 and so on use
        // environment[1], and each piece moves the next position forward by its own prefab's
        // length.
        for (int i = 0; i < amountOfStartEnvironments; i++)
        {
            if (makeEnvironmentSwitch > 2)
            {
                instantiateEnvironmentIndex = 1;
                makeEnvironmentSwitch = 0;
            }

            newSpawnPos = tempPosEnvironment;
            instantiatedEnvironment = Instantiate(environment[instantiateEnvironmentIndex], newSpawnPos, Quaternion.identity) as GameObject;
            // Every piece is rotated 270 degrees around X; the spacing uses the mesh's Y extent.
            instantiatedEnvironment.transform.eulerAngles = new Vector3(270, 0, 0);
            tempPosEnvironment.z += environment[instantiateEnvironmentIndex].GetComponent<MeshFilter>().sharedMesh.bounds.size.y * 2;
            makeEnvironmentSwitch++;
            instantiateEnvironmentIndex = 0;
            // Keeps the shared count of spawned pieces in step with the pieces built here.
            EnvironmentSpawner.environmentObjectsTotalAmount++;
        }
        newSpawnPos = tempPosEnvironment;
		
		//Load Highscore
		if (PlayerPrefs.HasKey("highScore")) {
			// The stored best score is used only if its saved hash matches. A mismatch takes the
			// same path as a missing key: a best score of 0 and its hash are written and saved.
			if(ItsASecretToEverybody(PlayerPrefs.GetInt("highScore")) == PlayerPrefs.GetInt("itsASecretToEverybody")) {

				highscore = PlayerPrefs.GetInt("highScore");
				// A leading space separates the label from the screen edge; OnGUI draws this text
				// glyph by glyph.
				highScoreStringToCharArray = (" Best: " + highscore).ToCharArray();
			}
			else {
				totalScore = 0;
				PlayerPrefs.SetInt("highScore", totalScore);
				
				int hashedScore = ItsASecretToEverybody(totalScore);
				PlayerPrefs.SetInt("itsASecretToEverybody", hashedScore);
				
				PlayerPrefs.Save();
				
				highscore = PlayerPrefs.GetInt("highScore");
				highScoreStringToCharArray = (" Best: " + highscore).ToCharArray();
			}
		}
		else {
			totalScore = 0;
			PlayerPrefs.SetInt("highScore", totalScore);
			
			int hashedScore = ItsASecretToEverybody(totalScore);
			PlayerPrefs.SetInt("itsASecretToEverybody", hashedScore);
			
			PlayerPrefs.Save();
			
			highscore = PlayerPrefs.GetInt("highScore");
			highScoreStringToCharArray = (" Best: " + highscore).ToCharArray();
			
		}
		
		//Load Items from device   
		//CleanScreenItem
		if(PlayerPrefs.GetInt("CleanScreenItemSecret") == ItsASecretToEverybody(PlayerPrefs.GetInt("CleanScreenItem"))) {
			ShopManager.cleanScreenItemAmount = PlayerPrefs.GetInt("CleanScreenItem");
		}
		else {
			ShopManager.cleanScreenItemAmount = 0;
            PlayerPrefs.SetInt("CleanScreenItem", ShopManager.cleanScreenItemAmount);
            PlayerPrefs.SetInt("CleanScreenItemSecret", ItsASecretToEverybody(ShopManager.cleanScreenItemAmount));
		}
		//SpeedUpItem
		if(PlayerPrefs.GetInt("SpeedUpItemSecret") == ItsASecretToEverybody(PlayerPrefs.GetInt("SpeedUpItem"))) {
			ShopManager.speedUpItemAmount = PlayerPrefs.GetInt("SpeedUpItem");
		}
		else {
			ShopManager.speedUpItemAmount = 0;
            PlayerPrefs.SetInt("SpeedUpItem", ShopManager.speedUpItemAmount);
            PlayerPrefs.SetInt("SpeedUpItemSecret", ItsASecretToEverybody(ShopManager.speedUpItemAmount));
		}
		//WarpItem
		if(PlayerPrefs.GetInt("WarpItemSecret") == ItsASecretToEverybody(PlayerPrefs.GetInt("WarpItem"))) {
			ShopManager.warpItemAmount = PlayerPrefs.GetInt("WarpItem");
		}
		else {
			ShopManager.warpItemAmount = 0;
            PlayerPrefs.SetInt("WarpItem", ShopManager.warpItemAmount);
            PlayerPrefs.SetInt("WarpItemSecret", ItsASecretToEverybody(ShopManager.warpItemAmount));
		}

		//Get selected skin
        if(Options.defaultSkinActive) {
            playerMesh.GetComponent<Renderer>().material.mainTexture = defaultSkin;
        }else if(Options.ninjaSkinActive) {
            playerMesh.GetComponent<Renderer>().material.mainTexture = ninjaSkin;
        }else if(Options.pirateSkinActive) {
            playerMesh.GetComponent<Renderer>().material.mainTexture = pirateSkin;
        }
		
	}
	
	void Update () {
        // On Android the back key maps to Escape and quits the app right away; the rest of the
        // frame is skipped.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                Application.Quit();
                return;
            }
        }

        if (!isPaused)
        {
            // Keeps the device screen awake while the game runs.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

		// Each position is cut to an int before subtracting, and the difference is divided as an
		// int. For example, start z 3.9 and player z 127.6 give (127 - 3) / 10 = 12.
		gameScore = ((int)player.transform.position.z - (int)playerStartPos.z) / 10;
		string gameScoreInString = " " + gameScore;
		gameScoreToCharArray = gameScoreInString.ToCharArray();
		
		// Coin digits are drawn without a leading space, unlike the score.
		coinsTotalToCharArray = coinsTotal.ToString().ToCharArray();
	}
	
	void OnGUI() {
		//Game is running show score
		if(!isPaused) {
			float charHeight = 0;
			float charWidth = 0;

            for (int i = 0; i < highScoreStringToCharArray.Length; i++) {
                Texture fontSprite = FontSpriteManager.instance.GetFontCharacter("NormalFont", highScoreStringToCharArray[i]);
                GUI.DrawTexture(new Rect(charWidth, 0, fontSprite.width, fontSprite.height), fontSprite);
				charWidth += fontSprite.width;
				if(fontSprite.height > charHeight)
					charHeight = fontSprite.height;
			}

			charWidth = 0f;

			//Show Game Score
			for(int i = 0; i < gameScoreToCharArray.Length; i++) {
                Texture fontSprite = FontSpriteManager.instance.GetFontCharacter("NormalFont", gameScoreToCharArray[i]);
				GUI.DrawTexture(new Rect(charWidth, charHeight+5, fontSprite.width, fontSprite.height), fontSprite);
				charWidth += fontSprite.width;
			}
			
			// Show Coins Score
            GUI.DrawTexture(new Rect(10, charHeight * 3 + 5, iconCoin.width, iconCoin.height), iconCoin);
			var tempCounter = iconCoin.width + 10;
			
        	for(int i = 0; i < coinsTotalToCharArray.Length; i++) {
        	    // Coin digits come straight from the FontSpriteManager.fontSprites table, keyed by
        	    // character, rather than through GetFontCharacter.
        	    GUI.DrawTexture(new Rect(tempCounter, charHeight * 3 + 5, FontSpriteManager.fontSprites[coinsTotalToCharArray[i]].width, FontSpriteManager.fontSprites[coinsTotalToCharArray[i]].height), FontSpriteManager.fontSprites[coinsTotalToCharArray[i]]);
        	    tempCounter += FontSpriteManager.fontSprites[coinsTotalToCharArray[i]].width;
        	}
		}
		// While no score screen is up, the pause button is an invisible GUI.Button with the
		// texture drawn over it. It is a square with sides of 15% of the screen height, 10 px from
		// the right and 5 px from the bottom. On a 1000 px tall screen that is 150 px square with
		// its top at y = 845.
		if(!showScore) {
			//Pause button
			if (GUI.Button(new Rect(Screen.width - (Screen.height * 0.15f) - 10, Screen.height - (Screen.height * 0.15f) - 5, (Screen.height * 0.15f), (Screen.height * 0.15f)), string.Empty, GUIStyle.none)) {
				soundEffects.PlayButtonSfx();
				
				// Pausing stops game time and shows the banner ad; resuming restarts time and
				// hides the banner again.
				if(!isPaused) {
					isPaused = true;
					Time.timeScale = 0;
                    showPauseButton = btnPlay;

                    AdsManager.bannerView.Show();
				}
				else if(isPaused) {
					isPaused = false;
					Time.timeScale = 1;
					showPauseButton = btnPause;

                    AdsManager.bannerView.Hide();
				}
			}
			GUI.DrawTexture(new Rect(Screen.width - (Screen.height * 0.15f) - 10, Screen.height - (Screen.height * 0.15f) - 5, (Screen.height * 0.15f), (Screen.height * 0.15f)), showPauseButton);
		}
		else if(showScore) {

            //EndgameAds
            if (AdsManager.interstitial.IsLoaded() && !AdsManager.interstitialLoaded)
            {
                AdsManager.interstitial.Show();
                AdsManager.interstitialLoaded = true;
            }

            //End Screen

            finalScoreGuiStyle.alignment = TextAnchor.MiddleCenter;
            finalScoreGuiStyle.fontSize = Screen.height / 35;
            finalScoreGuiStyle.normal.textColor = Color.black;

            string gameScoreString = gameScore + " meters + " + coinsTotal + " coins:";
            char[] gameScorestringToCharArray = gameScoreString.ToCharArray();

            float charWidth = 0f;
            float totalCharWidth = 0f;

            // First pass sums the glyph widths so the second pass can center the line. For
            // example, on an 800 px wide screen with three 20 px glyphs, the first glyph starts at
            // 400 - 30 = 370.
            for (int i = 0; i < gameScorestringToCharArray.Length; i++)
            {
                totalCharWidth += FontSpriteManager.fontSprites[gameScorestringToCharArray[i]].width;
            }

            for (int i = 0; i < gameScorestringToCharArray.Length; i++)
            {
                GUI.DrawTexture(new Rect((Screen.width / 2) - (totalCharWidth / 2) + charWidth, guiMinimalStartPos + 5, FontSpriteManager.fontSprites[gameScorestringToCharArray[i]].width, FontSpriteManager.fontSprites[gameScorestringToCharArray[i]].height), FontSpriteManager.fontSprites[gameScorestringToCharArray[i]]);
                charWidth += FontSpriteManager.fontSprites[gameScorestringToCharArray[i]].width;
            }

            // Recomputed every frame the end screen is drawn, from the distance and the coins of
            // this round.
            totalScore = gameScore + coinsTotal;

            string totalScoreString = totalScore.ToString();
            char[] totalScorestringToCharArray = totalScoreString.ToCharArray();

            string totalScoreFont = "TotalScoreFont";

            float totalCharXPos = 0f;
            float totalCharWidth2 = 0f;

            // Same centering method as above, using the larger total-score font, measured before
            // the save block and drawn after it.
            for (int i = 0; i < totalScorestringToCharArray.Length; i++)
            {
                Texture fontSprite = FontSpriteManager.instance.GetFontCharacter(totalScoreFont, totalScorestringToCharArray[i]);
                totalCharWidth2 += fontSprite.width;
            }


            if (!savedScore)
            {
                int hashedScore = ItsASecretToEverybody(totalScore);

                // Only a higher total replaces the stored best score, and its new hash is written
                // with it. The leaderboard always receives the stored best, not this round's
                // total.
                if (totalScore > PlayerPrefs.GetInt("highScore"))
                {
                    PlayerPrefs.SetInt("highScore", totalScore);
                    PlayerPrefs.SetInt("itsASecretToEverybody", hashedScore);
                    PlayerPrefs.Save();
                    Debug.Log("Saved score which was higher than Best Score when round was finished!");
                }

                Social.ReportScore(PlayerPrefs.GetInt("highScore"), SocialLogin.leaderboardID, (bool success) => { });

                savedScore = true;

                CheckAchievements();
            }

            for (int i = 0; i < totalScorestringToCharArray.Length; i++)
            {
                Texture fontSprite = FontSpriteManager.instance.GetFontCharacter(totalScoreFont, totalScorestringToCharArray[i]);
                GUI.DrawTexture(new Rect((Screen.width / 2) - (totalCharWidth2 / 2) + totalCharXPos, guiMinimalStartPos + 40, fontSprite.width, fontSprite.height), fontSprite);
                totalCharXPos += fontSprite.width;
            }
            
			// Retry button, bottom left, twice as wide as it is tall. It repeats the save and
			// reports; those are harmless, because only a higher total is written. It then
			// destroys the ads and banks this round's coins through ShopManager. It resets every
			// shared static and reloads the game scene. Any static left set, such as showScore or
			// isDead, would carry into the new round.
			if (GUI.Button(new Rect(10, Screen.height - (Screen.height * 0.15f) - 5, (Screen.height * 0.3f), (Screen.height * 0.15f)), string.Empty, GUIStyle.none)) {
				
				int hashedScore = ItsASecretToEverybody(totalScore);
				
				soundEffects.PlayButtonSfx();
				
				if(totalScore > PlayerPrefs.GetInt("highScore")) {
					PlayerPrefs.SetInt("highScore", totalScore);
					
					PlayerPrefs.SetInt("itsASecretToEverybody", hashedScore);
					
					PlayerPrefs.Save();
				}
				
				Social.ReportScore(PlayerPrefs.GetInt("highScore"), SocialLogin.leaderboardID, (bool success) => {});
				
				CheckAchievements();

                if (AdsManager.bannerView != null)
                {
                    AdsManager.bannerView.Destroy();
                }

                if (AdsManager.interstitial.IsLoaded())
                {
                    AdsManager.interstitial.Destroy();
                }
				
				//Save coins
				ShopManager.AddCoinsTotal(coinsTotal);
				
				ShopManager.showShopBtn = true;
                Options.showOptionsBtn = true;
				
				showScore = false;
				
				stopMovement = false;
				
				gameScore = 0;
				coinsTotal = 0;
				totalScore = 0;

				newSpawnPos = Vector3.zero;
				isPaused = false;
				
				isDead = false;
				
				EnvironmentSpawner.environmentObjectsTotalAmount = 0;
				
				Items.speedUpCollected = false;
				Items.cleanScreenCollected = false;
				Items.warpCollected = false;

                AdsManager.interstitialLoaded = false;
				
                Application.LoadLevel("GoroGoroHero");
			}
            GUI.DrawTexture(new Rect(10, Screen.height - (Screen.height * 0.15f) - 5, (Screen.height * 0.3f), (Screen.height * 0.15f)), retryBtnTexture);
			
			// Title-screen button, bottom right, mirroring the retry button. It does the same
			// save, ad cleanup, coin banking and static reset. It also sets the title screen's
			// start button to show, then loads the title scene.
			if (GUI.Button(new Rect(Screen.width - (Screen.height * 0.3f) - 10, Screen.height - (Screen.height * 0.15f) - 5 , (Screen.height * 0.3f), (Screen.height * 0.15f)), string.Empty, GUIStyle.none)) {
				
				int hashedScore = ItsASecretToEverybody(totalScore);
				
				soundEffects.PlayButtonSfx();
				
				if(totalScore > PlayerPrefs.GetInt("highScore")) {
					PlayerPrefs.SetInt("highScore", totalScore);
					
					PlayerPrefs.SetInt("itsASecretToEverybody", hashedScore);
					
					PlayerPrefs.Save();
				}
				
				Social.ReportScore(PlayerPrefs.GetInt("highScore"), SocialLogin.leaderboardID, (bool success) => {});
				
				CheckAchievements();

                if (AdsManager.bannerView != null)
                {
                    AdsManager.bannerView.Destroy();
                }

                if (AdsManager.interstitial.IsLoaded())
                {
                    AdsManager.interstitial.Destroy();
                }

				//Save coins
				ShopManager.AddCoinsTotal(coinsTotal);
				
				ShopManager.showShopBtn = true;
                Options.showOptionsBtn = true;
				
				TitleScreenBehaviours.showStartBtn = true;
				
				showScore = false;
				
				stopMovement = false;
				
				gameScore = 0;
				coinsTotal = 0;
				totalScore = 0;

				newSpawnPos = Vector3.zero;

				isPaused = false;
				
				isDead = false;
				
				EnvironmentSpawner.environmentObjectsTotalAmount = 0;
				
				Items.speedUpCollected = false;
				Items.cleanScreenCollected = false;
				Items.warpCollected = false;

                AdsManager.interstitialLoaded = false;

                Application.LoadLevel("GoroGoroHeroTitleScreen");
			}
            GUI.DrawTexture(new Rect(Screen.width - (Screen.height * 0.3f) - 10, Screen.height - (Screen.height * 0.15f) - 5, (Screen.height * 0.3f), (Screen.height * 0.15f)), btnTitleScreen);
		}
		
		//Item buttons
		//SpeedUp Button
		
		if(!showScore && !isPaused) {
			
			if (ShopManager.speedUpItemAmount > 0) {
                // While the player is warping, an item button is drawn disabled and cannot be
                // clicked.
                if (!PlayerControls.isWarping)
                {
                    if (GUI.Button(new Rect(Screen.width / 2 - (Screen.height * 0.3f) - 10, Screen.height - (Screen.height * 0.15f) - 5, (Screen.height * 0.15f), (Screen.height * 0.15f)), string.Empty, GUIStyle.none))
                    {
                        soundEffects.PlayItemGetSfx();

                        Camera.main.GetComponent<ItemsFunctions>().SpeedUp();

                        // The decremented count is written at once with a fresh hash, so the next
                        // Start accepts it.
                        ShopManager.speedUpItemAmount--;

                        PlayerPrefs.SetInt("SpeedUpItem", ShopManager.speedUpItemAmount);
                        PlayerPrefs.SetInt("SpeedUpItemSecret", ItsASecretToEverybody(ShopManager.speedUpItemAmount));

                    }
                    GUI.DrawTexture(new Rect(Screen.width / 2 - (Screen.height * 0.3f) - 10, Screen.height - (Screen.height * 0.15f) - 5, (Screen.height * 0.15f), (Screen.height * 0.15f)), speedBtnTexture);
                }
                else {
                    GUI.DrawTexture(new Rect(Screen.width / 2 - (Screen.height * 0.3f) - 10, Screen.height - (Screen.height * 0.15f) - 5, (Screen.height * 0.15f), (Screen.height * 0.15f)), speedNoBtnTexture);
                }
				
				// charX is shared scratch space for the digit layout of all three item counts; it
				// is reset before each count is drawn.
				charX = 0;
				//Show item amount
				for(int i = 0; i < ShopManager.speedUpItemAmount.ToString().ToCharArray().Length; i++) {
                    Texture fontSprite = FontSpriteManager.instance.GetFontCharacter("NormalFont", ShopManager.speedUpItemAmount.ToString().ToCharArray()[i]);
                    GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.height * 0.3f) - 10 + charX, Screen.height - (Screen.height * 0.15f) - 10, fontSprite.width, fontSprite.height), fontSprite);
					charX += fontSprite.width;
				}
			}
			else if(ShopManager.speedUpItemAmount <= 0) {
				GUI.DrawTexture(new Rect(Screen.width / 2 - (Screen.height * 0.3f) - 10, Screen.height - (Screen.height * 0.15f) - 5, (Screen.height * 0.15f), (Screen.height * 0.15f)), speedNoBtnTexture);
                Texture fontSprite = FontSpriteManager.instance.GetFontCharacter("NormalFont", '0');
                GUI.DrawTexture(new Rect(Screen.width / 2 - (Screen.height * 0.3f) - 10, Screen.height - (Screen.height * 0.15f) - 10, fontSprite.width, fontSprite.height), fontSprite);
			}
			
			//CleanScreenItem Button
			if (ShopManager.cleanScreenItemAmount > 0) {
                if (!PlayerControls.isWarping)
                {
                    if (GUI.Button(new Rect((Screen.width / 2) - ((Screen.height * 0.15f) / 2), Screen.height - (Screen.height * 0.15f) - 5, (Screen.height * 0.15f), (Screen.height * 0.15f)), string.Empty, GUIStyle.none))
                    {
                        soundEffects.PlayItemGetSfx();

                        // Clears particles already on screen; the effect's emission settings are
                        // left as they are.
                        SakuraParticleOnScreen.Clear();

                        ShopManager.cleanScreenItemAmount--;

                        PlayerPrefs.SetInt("CleanScreenItem", ShopManager.cleanScreenItemAmount);
                        PlayerPrefs.SetInt("CleanScreenItemSecret", ItsASecretToEverybody(ShopManager.cleanScreenItemAmount));
                    }
                    GUI.DrawTexture(new Rect((Screen.width / 2) - ((Screen.height * 0.15f) / 2), Screen.height - (Screen.height * 0.15f) - 5, (Screen.height * 0.15f), (Screen.height * 0.15f)), cleanBtnTexture);
                }else{
                    GUI.DrawTexture(new Rect((Screen.width / 2) - ((Screen.height * 0.15f) / 2), Screen.height - (Screen.height * 0.15f) - 5, (Screen.height * 0.15f), (Screen.height * 0.15f)), cleanNoBtnTexture);
                }
				
				charX = 0;
				//Show item amount
				for(int i = 0; i < ShopManager.cleanScreenItemAmount.ToString().ToCharArray().Length; i++) {
                    Texture fontSprite = FontSpriteManager.instance.GetFontCharacter("NormalFont", ShopManager.cleanScreenItemAmount.ToString().ToCharArray()[i]);
                    GUI.DrawTexture(new Rect((Screen.width / 2) - ((Screen.height * 0.15f) / 2) + charX, Screen.height - (Screen.height * 0.15f) - 10, fontSprite.width, fontSprite.height), fontSprite);
					charX += fontSprite.width;
				}
			}
			else if(ShopManager.cleanScreenItemAmount <= 0) {
				GUI.DrawTexture(new Rect((Screen.width / 2) - ((Screen.height * 0.15f) / 2), Screen.height - (Screen.height * 0.15f) - 5, (Screen.height * 0.15f), (Screen.height * 0.15f)), cleanNoBtnTexture);
                Texture fontSprite = FontSpriteManager.instance.GetFontCharacter("NormalFont", '0');
                GUI.DrawTexture(new Rect((Screen.width / 2) - ((Screen.height * 0.15f) / 2), Screen.height - (Screen.height * 0.15f) - 10, fontSprite.width, fontSprite.height), fontSprite);
			}
			
			//Warp Item
			if (ShopManager.warpItemAmount > 0) {
                if (!PlayerControls.isWarping)
                {
                    if (GUI.Button(new Rect(Screen.width / 2 + (Screen.height * 0.15f) + 10, Screen.height - (Screen.height * 0.15f) - 5, (Screen.height * 0.15f), (Screen.height * 0.15f)), string.Empty, GUIStyle.none))
                    {
                        soundEffects.PlayItemGetSfx();

                        // Warping sets PlayerControls.isWarping, which greys out all three item
                        // buttons until it clears.
                        Camera.main.GetComponent<ItemsFunctions>().playerWarp();

                        ShopManager.warpItemAmount--;

                        PlayerPrefs.SetInt("WarpItem", ShopManager.warpItemAmount);
                        PlayerPrefs.SetInt("WarpItemSecret", ItsASecretToEverybody(ShopManager.warpItemAmount));
                    }
                    GUI.DrawTexture(new Rect(Screen.width / 2 + (Screen.height * 0.15f) + 10, Screen.height - (Screen.height * 0.15f) - 5, (Screen.height * 0.15f), (Screen.height * 0.15f)), warpBtnTexture);
                }
                else
                {
                    GUI.DrawTexture(new Rect(Screen.width / 2 + (Screen.height * 0.15f) + 10, Screen.height - (Screen.height * 0.15f) - 5, (Screen.height * 0.15f), (Screen.height * 0.15f)), warpNoBtnTexture);
                }
				
				charX = 0;
				//Show item amount
				for(int i = 0; i < ShopManager.warpItemAmount.ToString().ToCharArray().Length; i++) {
                    Texture fontSprite = FontSpriteManager.instance.GetFontCharacter("NormalFont", ShopManager.warpItemAmount.ToString().ToCharArray()[i]);
                    GUI.DrawTexture(new Rect(Screen.width / 2 + (Screen.height * 0.15f) + 10 + charX, Screen.height - (Screen.height * 0.15f) - 10, fontSprite.width, fontSprite.height), fontSprite);
					charX += fontSprite.width;
				}
			}
			else if(ShopManager.warpItemAmount <= 0) {
				GUI.DrawTexture(new Rect(Screen.width / 2 + (Screen.height * 0.15f) + 10 , Screen.height - (Screen.height * 0.15f) - 5, (Screen.height * 0.15f), (Screen.height * 0.15f)), warpNoBtnTexture);
                Texture fontSprite = FontSpriteManager.instance.GetFontCharacter("NormalFont", '0');
                GUI.DrawTexture(new Rect(Screen.width / 2 + (Screen.height * 0.15f) + 10, Screen.height - (Screen.height * 0.15f) - 10, fontSprite.width, fontSprite.height), fontSprite);
			}
			
		}
		
	}
}
