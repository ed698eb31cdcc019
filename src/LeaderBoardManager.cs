/*
 * Draws the pause and game-over popup with immediate-mode GUI. It has a home button with a yes/no
 * confirmation that resets the game's static state and returns to the title scene. It also has a
 * scrollable list of leaderboard names with avatars, drawn letter by letter from FontSpriteManager
 * textures, and a button that opens the platform leaderboard UI. The list reads SocialLogin's
 * static score and avatar arrays and is only drawn once loadScoresDone is set. The number of
 * non-empty names, counted once, sets the scroll content height.
 */
using UnityEngine;

public class LeaderBoardManager : MonoBehaviour
{
    public static bool showInGameLeaderboard = false;
    public GameObject player;
    public float avatarX;
    public float avatarY;
    public float avatarWidth = 70f;
    public float avatarHeight = 70f;
    public float usernameX;
    public float usernameY;

    public Vector2 scrollPosition = Vector2.zero;

    public Texture btnHome;
    public Texture btnYes;
    public Texture btnNo;
    public Texture popUpBackground16_9;
    public Texture leaderboardBtnTexture;

    public string myScores;

    public float leaderboardScrollLineHeight = 75f;

    public GUIStyle scrollbarStyle;
    
    private float startPosPausedText;
    private Texture popUpBackground;
    private int friendScoresAmount;
    private float guiMinimalStartPos;

    private bool showHomeConfirmation;
    private float accumulatedCharWidth; // The accumulated width of the given texture in a for loop

    private AudioManager soundEffects;

    private bool differentGuiMinimalPosSet;
    private bool leaderboardFriendsLoaded;

    private string aspectRatio;

    // Use this for initialization
    void Start()
    {
        usernameX = avatarX + 5.0f; // Username will always display a little to the right of the leaderboard avatar
        usernameY = avatarY;

        // Example: 1920x1080 gives 1.78 and 16:9, 2400x1600 gives 1.5 and 3:2, and 1024x768 gives
        // 1.33 and 4:3.
        if (Camera.main.aspect >= 1.7)
        {
            aspectRatio = "16:9";
        }
        else if (Camera.main.aspect >= 1.5) // Includes a small buffer incase of a different aspect ration being 1.5. If it's larger then 1.5 continue to 1.7
        {
            aspectRatio = "3:2";
        }
        else
        {
            aspectRatio = "4:3";
        }

        //Set the Gui Pos y = Half of the logo height, because it's used as a btn to toggle friendleaderboards
        if(Screen.width >= 1024)
        {
            // Top edge of the scroll list in pixels: 185 for screens at least 1024 wide, otherwise
            // 70.
            guiMinimalStartPos = 185;
        }
        else
        {
            guiMinimalStartPos = 70;
        }
        //set the popup template
        popUpBackground = popUpBackground16_9;

        soundEffects = player.GetComponent<AudioManager>();
    }

    void OnGUI()
    {
        //Touch Controls for scroll.
        foreach (Touch touch in Input.touches)
        {
            // Swiping moves the list by the finger's vertical delta.
            if (touch.phase == TouchPhase.Moved)
            {
                //Update the scroll position on fingerswipe.
                scrollPosition.y += touch.deltaPosition.y;
            }
        }

        //Check if the gameOver texture is shown, if it is, set the guiMinimalStartPos a bit lower.
        if (GameManager.showScore == true && differentGuiMinimalPosSet == false)
        {
            // Adds 144 pixels once to make room for the game-over texture, so 70 becomes 214 and
            // 185 becomes 329; the flag keeps later OnGUI calls from adding it again.
            guiMinimalStartPos = guiMinimalStartPos + 96 + 48;
            differentGuiMinimalPosSet = true;
        }

        //Displays the leaderboard scores, only if isPaused is true (Pause btn has been pressed)!
        if (GameManager.isPaused == true || GameManager.showScore == true)
        {
            GUI.DrawTexture(new Rect(10, 10, Screen.width - 20, Screen.height - 20), popUpBackground);

            if (GameManager.showScore == false)
            {
                // Each button here is an invisible GUIStyle.none button with its texture drawn
                // over the same rect, so the button only handles the click. This one is a square
                // of 15% of screen height in the lower left, for example 162 pixels at y 913 on a
                // 1080-high screen. It only appears while paused, not on the game-over screen.
                if (GUI.Button(new Rect(10, Screen.height - (Screen.height*0.15f) - 5, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, GUIStyle.none))
                {
                    soundEffects.PlayButtonSfx();
                    if (showHomeConfirmation == false)
                    {
                        showHomeConfirmation = true;
                    }
                    else if (showHomeConfirmation == true)
                    {
                        showHomeConfirmation = false;
                    }
                }
                GUI.DrawTexture(new Rect(10, Screen.height - (Screen.height * 0.15f) - 5, Screen.height * 0.15f, Screen.height * 0.15f), btnHome);

                if (showHomeConfirmation == true)
                {
                    string messageToPlayer = "Go back to Title Screen?";
                    char[] messageToPlayerChars = messageToPlayer.ToCharArray();

                    accumulatedCharWidth = 0;
                    // Letters are laid out left to right from 238 pixels left of center, each
                    // moved right by the width of the letters before it.
                    for (int i = 0; i < messageToPlayerChars.Length; i++)
                    {
                        //The GUITexture to draw
                        Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", messageToPlayerChars[i]);

                        GUI.DrawTexture(new Rect((Screen.width / 2) - 288 + accumulatedCharWidth + 50, (Screen.height / 2) - 64, charTexture.width, charTexture.height), charTexture);

                        accumulatedCharWidth = accumulatedCharWidth + charTexture.width;
                    }

                    // Yes sits 10 pixels left of center and No 10 pixels right of it, each a
                    // square of 20% of screen height.
                    if (GUI.Button(new Rect((Screen.width / 2) - 10 - (Screen.height * 0.2f), (Screen.height / 2), Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, GUIStyle.none))
                    {
                        soundEffects.PlayButtonSfx();
                        // Restores normal time before loading, because timeScale carries over into
                        // the next scene.
                        Time.timeScale = 1;

                        ShopManager.showShopBtn = true;
                        Options.showOptionsBtn = true;
                        TitleScreenBehaviours.showStartBtn = true;
                        AdsManager.bannerView.Hide();

                        // These static fields survive the scene load, so they are reset here so
                        // the next run starts from zero.
                        GameManager.showScore = false;
                        GameManager.stopMovement = false;
                        GameManager.gameScore = 0;
                        GameManager.coinsTotal = 0;
                        GameManager.totalScore = 0;
                        GameManager.newSpawnPos = Vector3.zero;
                        GameManager.isPaused = false;
                        GameManager.isDead = false; // Turn off isDead
                        EnvironmentSpawner.environmentObjectsTotalAmount = 0; // Clear the totalAmount generated EnvironmentObjects, because we have a new level.

                        Items.cleanScreenCollected = false;

                        AdsManager.interstitialLoaded = false;
                        Application.LoadLevel("GoroGoroHeroTitleScreen");
                    }
                    GUI.DrawTexture(new Rect((Screen.width / 2) - 10 - (Screen.height * 0.2f), (Screen.height / 2), Screen.height * 0.2f, Screen.height * 0.2f), btnYes);

                    if (GUI.Button(new Rect((Screen.width / 2) + 10, (Screen.height / 2), Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, GUIStyle.none))
                    {
                        soundEffects.PlayButtonSfx();
                        showHomeConfirmation = false;
                    }
                    GUI.DrawTexture(new Rect((Screen.width / 2) + 10, (Screen.height / 2), Screen.height * 0.2f, Screen.height * 0.2f), btnNo);
                }
            }
            //Social        
            if (showHomeConfirmation == false)
            {
                // The list is only drawn while the confirmation is hidden; without an
                // authenticated user, a No Scores message takes its place.
                if (Social.localUser.authenticated == true)
                {
                    if (SocialLogin.leaderboardScores.Length > 0 || SocialLogin.leaderboardScores != null)
                    {
                        // Friends are counted once the scores have loaded, as the non-empty
                        // entries. Later score loads are not recounted.
                        if (leaderboardFriendsLoaded == false && SocialLogin.loadScoresDone == true)
                        {
                            for (int i = 0; i < SocialLogin.leaderboardScores.Length; i++)
                            {
                                if (SocialLogin.leaderboardScores[i] != string.Empty)
                                {
                                    friendScoresAmount++;
                                }
                            }
                            leaderboardFriendsLoaded = true;
                        }

                    }
                    else
                    {
                        // With no score array, the scroll content height becomes zero.
                        friendScoresAmount = 0;
                        leaderboardFriendsLoaded = true;
                    }

                    // The viewport is 650 wide, starts at guiMinimalStartPos, and ends 20 pixels
                    // above half the leaderboard button's height. For example, a height of 1080, a
                    // start of 185 and a 122-high button give 814. The content height is
                    // leaderboardScrollLineHeight per friend, 225 for three friends at 75.
                    scrollPosition = GUI.BeginScrollView(new Rect((Screen.width / 2) - 300, guiMinimalStartPos, 650, Screen.height - guiMinimalStartPos - (leaderboardBtnTexture.height / 2) - 20), scrollPosition, new Rect(0, 0, 280, leaderboardScrollLineHeight * friendScoresAmount), false, false);

                    //Load displaly after data has been gathered
                    if (SocialLogin.loadScoresDone == true)
                    {
                        float xFloatPos = 55f; //Username X Pos
                        float yFloatPos = 0; // Username and Avatar yPos Values

                        if (SocialLogin.leaderboardScores.Length > 0)
                        {
                            for (int i = 0; i < SocialLogin.leaderboardScores.Length; i++)
                            {
                                // Only do the following loop IF the SocialLogin.leaderboardScores[i] is not empty aka the user has scores.
                                if (SocialLogin.leaderboardScores[i] != string.Empty)
                                {
                                    //Username
                                    char[] usernameChar = SocialLogin.leaderboardScores[i].ToCharArray();
                                    // For each letter of a name, the avatar is drawn again at the
                                    // row's left edge, then the letter at xFloatPos. userAvatars
                                    // needs an entry for every index of leaderboardScores.
                                    for (int j = 0; j < SocialLogin.leaderboardScores[i].ToCharArray().Length; j++)
                                    {
                                        //The GUITexture to draw
                                        if (SocialLogin.userAvatars == null)
                                        {
                                            // With no avatar array, one holding the psLogo
                                            // fallback for every entry is created and drawn.
                                            SocialLogin.userAvatars = new Texture2D[SocialLogin.leaderboardScores.Length];
                                            for (int k = 0; k < SocialLogin.userAvatars.Length; k++)
                                            {
                                                SocialLogin.userAvatars[k] = Camera.main.GetComponent<SocialLogin>().psLogo;
                                            }

                                            GUI.DrawTexture(new Rect(0, yFloatPos, avatarWidth, avatarHeight), SocialLogin.userAvatars[0]);
                                        }
                                        else
                                        {
                                            GUI.DrawTexture(new Rect(0, yFloatPos, avatarWidth, avatarHeight), SocialLogin.userAvatars[i]);
                                        }

                                        Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", usernameChar[j]);

                                        GUI.DrawTexture(new Rect(xFloatPos, yFloatPos, charTexture.width, charTexture.height), charTexture);

                                        xFloatPos = xFloatPos + charTexture.width;

                                        // The row moves down only after a name's last letter, so
                                        // each non-empty name gets one row and empty entries take
                                        // none.
                                        if (j == SocialLogin.leaderboardScores[i].ToCharArray().Length - 1)
                                        {
                                            // Rows step one line height, as the content height
                                            // counts them.
                                            yFloatPos = yFloatPos + leaderboardScrollLineHeight;
                                        }
                                    }
                                }
                                // Reset for every entry, empty or not, so each name starts 55
                                // pixels to the right of its avatar's left edge.
                                xFloatPos = 55f;
                            }
                        }
                    }
                    // Closes the scroll view opened above on every call where it was opened.
                    GUI.EndScrollView();
                }
                else // if the user does NOT have an authenticated account
                {
                    string messageToPlayer = "No Scores";
                    char[] messageToPlayerChars = messageToPlayer.ToCharArray();

                    float charWidth = 0;
                    float startPos = 0; // The place to start on your Y Axis
                    for (int i = 0; i < messageToPlayerChars.Length; i++)
                    {
                        //The GUITexture to draw
                        Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", messageToPlayerChars[i]);

                        // Drawn from the screen's top-left corner, since it is outside any scroll
                        // view.
                        GUI.DrawTexture(new Rect(charWidth, startPos, charTexture.width, charTexture.height), charTexture);

                        charWidth = charWidth + charTexture.width;
                    }
                }

                // Bottom-centered 256 by 61 button whose top sits half the texture's height plus 5
                // pixels above the screen bottom; it is shown whether or not the user is
                // authenticated.
                if (GUI.Button(new Rect((Screen.width / 2) - 128, Screen.height - (leaderboardBtnTexture.height / 2 + 5f), 256, 61), leaderboardBtnTexture, GUIStyle.none))
                {
                    // The banner is hidden before the platform leaderboard UI opens.
                    AdsManager.bannerView.Hide();

                    soundEffects.PlayButtonSfx();
                    Social.ShowLeaderboardUI();
                }
            }
        }
    }
}
