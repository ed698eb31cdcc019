/*
 * Runs the in-game shop. At start it restores item counts and skin flags from PlayerPrefs, it
 * redraws the shop with immediate-mode GUI on every OnGUI call, and it deducts coins and grants
 * items when a purchase is confirmed. Each stored value is paired with a second PlayerPrefs key
 * holding ItsASecretToEverybody of that value. When a stored value is read and its pair does not
 * match, the value is reset to zero. OnGUI works as a small state machine: showShopMenu toggles
 * the item grid, and clicking an item sets itemName and clickedItemBtn, which swaps the grid for a
 * yes/no dialog whose Yes calls BuyItem and then saves consumable counts with their hash. The
 * open/closed flags and the counts are static, so other scripts can read or change them, and can
 * add coins through AddCoinsTotal, without a reference to this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{

    /// <summary>
    /// Whether the item grid is open. OnGUI toggles it with the bottom-right button, and because it
    /// is static it is shared by every instance.
    /// </summary>
    public static bool showShopMenu;
    /// <summary>
    /// Master switch for this component's drawing: when false, OnGUI draws nothing, not even the
    /// toggle button, and skips the per-call coin check.
    /// </summary>
    public static bool showShopBtn = true;

    /// <summary>
    /// Shown on the toggle button while the shop is closed; btnShopClosed is shown while it is
    /// open, and OnGUI copies the right one into showShopButton on each call.
    /// </summary>
    public Texture btnShopOpen;
    public Texture btnShopClosed;
    public Texture btnYes;
    public Texture btnNo;
    /// <summary>
    /// OnGUI swaps these two Images: the background is enabled and the logo disabled while the menu
    /// is open, and the reverse while it is closed.
    /// </summary>
    public Image logoCanvas;
    public Image backgroundCanvas;
    public Texture coinIcon;

    //Item Buttons and Sprites
    public Texture btnSpeedItem;
    public Texture btnCleanScreen;
    public Texture btnWarpItem;
    public Texture btnNinjaSkin;
    public Texture btnPirateSkin;
    /// <summary>
    /// Plays the click sound for every shop button, so it must be assigned before any button is
    /// pressed.
    /// </summary>
    public AudioManager soundEffects;

    /// <summary>
    /// Current consumable count, loaded and verified in Start, incremented by BuyItem and saved by
    /// OnGUI after each confirmed purchase.
    /// </summary>
    public static int speedUpItemAmount;
    /// <summary>
    /// Caps are compared in BuyItem with a strict less-than, so a count of 5 against a cap of 5
    /// refuses further purchases; the caps also form the denominator of the "n/max" labels under
    /// the tiles.
    /// </summary>
    public static int speedUpItemAmountMAX = 5;
    public static int cleanScreenItemAmountMAX = 5;
    public static int warpItemAmountMAX = 3;
    public static int cleanScreenItemAmount;
    public static int warpItemAmount;
    /// <summary>
    /// Prices are passed to BuyItem by the matching confirm button and drawn as digits beside the
    /// coin icon on each tile.
    /// </summary>
    public int speedUpItemCost = 50;
    public int cleanScreenItemCost = 100;
    public int warpItemCost = 150;
    public int ninjaSkinCost = 1500;
    public int pirateSkinCost = 1500;
    public int maxItemNumber = 5;
    /// <summary>
    /// Horizontal gap in pixels between neighbouring tiles; it is also part of the x offset of the
    /// balance and error lines, so those stay aligned with the first tile.
    /// </summary>
    public float buttonSpacing = 25f;
    /// <summary>
    /// Skin ownership as loaded in Start when the hash matches; OnGUI and BuyItem read the
    /// NinjaSkin and PirateSkin keys from PlayerPrefs directly instead.
    /// </summary>
    public static int ninjaItemAmount;
    public static int pirateItemAmount;

    /// <summary>
    /// Label drawn under each skin tile, set on every call to "LOCKED" or "BOUGHT" from the stored
    /// flag.
    /// </summary>
    private string ninjaSkinLockString;
    private string pirateSkinLockString;
    private string shopBtnText;
    private int totalCoinsAllTime;
    /// <summary>
    /// Running x offset for text drawn one glyph at a time: each loop resets it and adds every
    /// glyph texture's width, so the next character starts where the last one ended.
    /// </summary>
    private float accumulatedCharWidth;
    private float charWidthNinja;
    private float charWidthPirate;
    private string itemName;
    /// <summary>
    /// True while the yes/no dialog is shown, which hides the item grid; Yes, No or closing the
    /// shop clears it, and itemName selects which dialog case runs.
    /// </summary>
    private bool clickedItemBtn;
    /// <summary>
    /// Set by BuyItem when a purchase fails and cleared by any item or toggle click; while it is
    /// true OnGUI draws shopErrorMessage under the balance.
    /// </summary>
    public static bool showShopErrorMessage;
    /// <summary>
    /// Y position of the balance line; the error line is placed relative to it. Start chooses the
    /// value per screen.
    /// </summary>
    private float guiMinimalStartPos;
    private char[] fundsToCharArray;
    /// <summary>
    /// Texture drawn over the toggle button, chosen on each OnGUI call from the open or closed
    /// state.
    /// </summary>
    private Texture showShopButton;
    private float charX;
    /// <summary>
    /// Coarse aspect label, used only to choose guiMinimalStartPos.
    /// </summary>
    private string aspectRatio;


    /// <summary>
    /// Chooses the layout offset from the camera aspect and screen width, resets the time scale,
    /// then loads each stored item and keeps it only if its hash key matches, otherwise resetting
    /// both keys to zero.
    /// </summary>
    private void Start()
    {
        // These thresholds sort the aspect ratio into buckets: 1920/1080 ≈ 1.78 gives "16:9",
        // 960/640 = 1.5 gives "3:2", and 1024/768 ≈ 1.33 falls through to "4:3".
        if (Camera.main.aspect >= 1.7)
        {
            aspectRatio = "16:9";
        }
        else if (Camera.main.aspect >= 1.5)
        {
            aspectRatio = "3:2";
        }
        else
        {
            aspectRatio = "4:3";
        }

        if (Screen.width > 1024)
        {
            if (aspectRatio == "4:3")
            {
                guiMinimalStartPos = 185;
            }
            else
            {
                guiMinimalStartPos = 70;
            }
        } else {
            guiMinimalStartPos = 70;
        }

        // Sets game time to run at normal speed whenever this component starts.
        Time.timeScale = 1;

        fundsToCharArray = new char[15];

        // The count is kept only when its hash key equals ItsASecretToEverybody of the stored
        // value; otherwise the count and its hash are both rewritten for 0, so the next Start
        // finds a matching pair.
        if (PlayerPrefs.GetInt("CleanScreenItemSecret") == ItsASecretToEverybody(PlayerPrefs.GetInt("CleanScreenItem")))
        {
            cleanScreenItemAmount = PlayerPrefs.GetInt("CleanScreenItem");
        }
        else
        {
            Debug.Log("Clean Screen Item not correct: setting back to zero");
            cleanScreenItemAmount = 0;
            PlayerPrefs.SetInt("CleanScreenItem", cleanScreenItemAmount);
            PlayerPrefs.SetInt("CleanScreenItemSecret", ItsASecretToEverybody(cleanScreenItemAmount));
        }

        if (PlayerPrefs.GetInt("SpeedUpItemSecret") == ItsASecretToEverybody(PlayerPrefs.GetInt("SpeedUpItem")))
        {
            speedUpItemAmount = PlayerPrefs.GetInt("SpeedUpItem");
        }
        else
        {
            Debug.Log("Speed Up Item not correct: setting back to zero");
            speedUpItemAmount = 0;
            PlayerPrefs.SetInt("SpeedUpItem", speedUpItemAmount);
            PlayerPrefs.SetInt("SpeedUpItemSecret", ItsASecretToEverybody(speedUpItemAmount));
        }


        if (PlayerPrefs.GetInt("WarpItemSecret") == ItsASecretToEverybody(PlayerPrefs.GetInt("WarpItem")))
        {
            warpItemAmount = PlayerPrefs.GetInt("WarpItem");
        }
        else
        {
            Debug.Log("Warp Item not correct: setting back to zero");
            warpItemAmount = 0;
            PlayerPrefs.SetInt("WarpItem", warpItemAmount);
            PlayerPrefs.SetInt("WarpItemSecret", ItsASecretToEverybody(warpItemAmount));
        }

        // Skin flags go through the same check, but on a mismatch only the stored keys are reset;
        // the static field keeps whatever value it already held.
        if (PlayerPrefs.GetInt("NinjaSkinSecret") == ItsASecretToEverybody(PlayerPrefs.GetInt("NinjaSkin")))
        {
            ninjaItemAmount = PlayerPrefs.GetInt("NinjaSkin");
        }
        else
        {
            Debug.Log("Ninja Skin not correct: setting back to zero");
            PlayerPrefs.SetInt("NinjaSkin", 0);
            PlayerPrefs.SetInt("NinjaSkinSecret", ItsASecretToEverybody(0));
        }

        if (PlayerPrefs.GetInt("PirateSkinSecret") == ItsASecretToEverybody(PlayerPrefs.GetInt("PirateSkin")))
        {
            pirateItemAmount = PlayerPrefs.GetInt("PirateSkin");
        }
        else
        {
            Debug.Log("Pirate Skin not correct: setting back to zero");
            PlayerPrefs.SetInt("PirateSkin", 0);
            PlayerPrefs.SetInt("PirateSkinSecret", ItsASecretToEverybody(0));
        }
    }

    /// <summary>
    /// Derives the check value for a stored integer: it joins the device's unique identifier, the
    /// value's decimal text and a fixed suffix, then returns that string's hash code. The result
    /// therefore depends on the device as well as on the value.
    /// </summary>
    public static int ItsASecretToEverybody(int collectedCoins)
    {
        string stringHashInput = SystemInfo.deviceUniqueIdentifier + collectedCoins.ToString() + "ItsASecretToEverybody";
        return stringHashInput.GetHashCode();
    }

    /// <summary>
    /// Text drawn while showShopErrorMessage is true; in this class only BuyItem writes it.
    /// </summary>
    private static string shopErrorMessage;
    /// <summary>
    /// Float overload with the same input layout, using the float's ToString text; integer
    /// arguments bind to the int overload above.
    /// </summary>
    private int ItsASecretToEverybody(float incomingScore)
    {
        string stringHashInput = SystemInfo.deviceUniqueIdentifier + incomingScore.ToString() + "ItsASecretToEverybody";
        return stringHashInput.GetHashCode();
    }

    /// <summary>
    /// Adds collected coins to the stored balance and rewrites secretGold from the new total, so
    /// GetCoins keeps accepting it. For example, 300 stored plus 40 collected stores 340 and the
    /// hash of 340; the old balance is read without checking its hash first.
    /// </summary>
    public static void AddCoinsTotal(int collectedCoins)
    {
        int gold = PlayerPrefs.GetInt("totalCoinsAllTime");
        gold += collectedCoins;

        PlayerPrefs.SetInt("totalCoinsAllTime", gold);

        int secretGold = ItsASecretToEverybody(PlayerPrefs.GetInt("totalCoinsAllTime"));
        PlayerPrefs.SetInt("secretGold", secretGold);

    }
    public static int GetCoins()
    {
        // Returns the stored balance only when secretGold equals its hash; on any mismatch,
        // including a balance edited outside this class, it sets the balance to zero and writes a
        // matching hash.
        if (ItsASecretToEverybody(PlayerPrefs.GetInt("totalCoinsAllTime")) == PlayerPrefs.GetInt("secretGold"))
        {
            return PlayerPrefs.GetInt("totalCoinsAllTime");
        }
        else
        {
            //Player pref's been changed.
            PlayerPrefs.SetInt("totalCoinsAllTime", 0);

            int secretGold = ItsASecretToEverybody(0);
            PlayerPrefs.SetInt("secretGold", secretGold);

            return PlayerPrefs.GetInt("totalCoinsAllTime");
        }
    }

    /// <summary>
    /// Checks and performs one purchase. It first checks the item's cap or whether the skin is
    /// already owned, then whether the stored balance covers the cost; if so it deducts the cost,
    /// rewrites secretGold and increments the count or sets the skin flag. Failures set
    /// shopErrorMessage and showShopErrorMessage instead. A name not in the switch does nothing.
    /// Consumable counts change only in memory here, and callers save them.
    /// </summary>
    public void BuyItem(string itemName, int cost)
    {
        switch (itemName)
        {
            case "SpeedUp":

                if (speedUpItemAmount < speedUpItemAmountMAX) {

                    // Compares against the raw stored balance. For example, 120 coins and a cost
                    // of 100 store 20 with secretGold = hash(20), and the count goes from 0 to 1.
                    if (PlayerPrefs.GetInt("totalCoinsAllTime") >= cost)
                    {
                        Debug.Log("Deducting " + cost + " coins from totalCoinsAllTime");
                        int gold = PlayerPrefs.GetInt("totalCoinsAllTime");
                        gold -= cost;
                        PlayerPrefs.SetInt("totalCoinsAllTime", gold);
                        // The hash has to be rewritten right after the balance, or the next
                        // GetCoins call would see a mismatch and zero the balance.
                        int secretGold = ItsASecretToEverybody(PlayerPrefs.GetInt("totalCoinsAllTime"));
                        PlayerPrefs.SetInt("secretGold", secretGold);
                        // GetCoins re-checks the pair just written; the pair matches, so the
                        // balance stays at the new value.
                        gold = GetCoins();
                        speedUpItemAmount++;
                    }
                    else
                    {
                        shopErrorMessage = "Not enough Coins for a Speed Up!";
                        showShopErrorMessage = true;
                    }
                } else {
                    shopErrorMessage = "Max amount Speed Up Items!";
                    showShopErrorMessage = true;
                }

                break;

            case "CleanScreen":

                if (cleanScreenItemAmount < cleanScreenItemAmountMAX) {

                    if (PlayerPrefs.GetInt("totalCoinsAllTime") >= cost)
                    {
                        Debug.Log("Deducting " + cost + " coins from totalCoinsAllTime");
                        int gold = PlayerPrefs.GetInt("totalCoinsAllTime");
                        gold -= cost;
                        PlayerPrefs.SetInt("totalCoinsAllTime", gold);
                        int secretGold = ItsASecretToEverybody(PlayerPrefs.GetInt("totalCoinsAllTime"));
                        PlayerPrefs.SetInt("secretGold", secretGold);
                        gold = GetCoins();
                        cleanScreenItemAmount++;
                    }
                    else
                    {
                        shopErrorMessage = "Not enough Coins for a CleanScreen!";
                        showShopErrorMessage = true;
                    }

                } else {
                    shopErrorMessage = "Max amount CleanScreen Items!";
                    showShopErrorMessage = true;
                }

                break;

            case "Warp":
                
                if (warpItemAmount < warpItemAmountMAX) {

                    if (PlayerPrefs.GetInt("totalCoinsAllTime") >= cost)
                    {
                        Debug.Log("Deducting " + cost + " coins from totalCoinsAllTime");
                        int gold = PlayerPrefs.GetInt("totalCoinsAllTime");
                        gold -= cost;
                        PlayerPrefs.SetInt("totalCoinsAllTime", gold);
                        int secretGold = ItsASecretToEverybody(PlayerPrefs.GetInt("totalCoinsAllTime"));
                        PlayerPrefs.SetInt("secretGold", secretGold);

                        gold = GetCoins();
                        warpItemAmount++;
                    }
                    else
                    {
                        shopErrorMessage = "Not enough Coins for a Warp!";
                        showShopErrorMessage = true;
                    }
                } else {
                    shopErrorMessage = "Max amount Warp Items!";
                    showShopErrorMessage = true;
                }

                break;

            // A skin can be bought only while its flag reads 0; once it is 1 the player gets the
            // "already have" message.
            case "NinjaSkin":

                if (PlayerPrefs.GetInt("NinjaSkin") == 0) {

                    Debug.Log("TOTAL COINS: " + PlayerPrefs.GetInt("totalCoinsAllTime"));                

                    if (PlayerPrefs.GetInt("totalCoinsAllTime") >= cost)
                    {
                        Debug.Log("Deducting " + cost + " coins from totalCoinsAllTime");
                        int gold = PlayerPrefs.GetInt("totalCoinsAllTime");
                        gold -= cost;
                        PlayerPrefs.SetInt("totalCoinsAllTime", gold);

                        int secretGold = ItsASecretToEverybody(PlayerPrefs.GetInt("totalCoinsAllTime"));
                        PlayerPrefs.SetInt("secretGold", secretGold);
                        gold = GetCoins();
                        // Unlike consumables, skins are saved here together with their hash, so
                        // the dialog code after BuyItem only logs.
                        PlayerPrefs.SetInt("NinjaSkin", 1);
                        int ninjaSkinSecretToEverybody = ItsASecretToEverybody(1);
                        PlayerPrefs.SetInt("NinjaSkinSecret", ninjaSkinSecretToEverybody);

                    }
                    else
                    {
                        //not enough money
                        shopErrorMessage = "Not enough Coins for Ninja Skin!";
                        showShopErrorMessage = true;
                        PlayerPrefs.SetInt("NinjaSkin", 0);
                    }
                } else {
                    //already bought this skin!
                    shopErrorMessage = "You already have this skin!";
                    showShopErrorMessage = true;
                }

                break;

            case "PirateSkin":

                if (PlayerPrefs.GetInt("PirateSkin") == 0) {

                    Debug.Log("TOTAL COINS: " + PlayerPrefs.GetInt("totalCoinsAllTime"));

                    if (PlayerPrefs.GetInt("totalCoinsAllTime") >= cost)
                    {
                        Debug.Log("Deducting " + cost + " coins from totalCoinsAllTime");
                        int gold = PlayerPrefs.GetInt("totalCoinsAllTime");
                        gold -= cost;
                        PlayerPrefs.SetInt("totalCoinsAllTime", gold);

                        int secretGold = ItsASecretToEverybody(PlayerPrefs.GetInt("totalCoinsAllTime"));
                        PlayerPrefs.SetInt("secretGold", secretGold);
                        gold = GetCoins();
                        PlayerPrefs.SetInt("PirateSkin", 1);
                        int pirateSkinSecretToEverybody = ItsASecretToEverybody(1);
                        PlayerPrefs.SetInt("PirateSkinSecret", pirateSkinSecretToEverybody);

                    }
                    else
                    {
                        //not enough money
                        shopErrorMessage = "Not enough Coins for Pirate Skin!";
                        showShopErrorMessage = true;
                        PlayerPrefs.SetInt("PirateSkin", 0);
                    }
                } else {
                    //already bought this skin!
                    shopErrorMessage = "You already have this skin!";
                    showShopErrorMessage = true;
                }

                break;
        }
    }

    /// <summary>
    /// Unity calls OnGUI once per GUI event, several times a frame, so everything is redrawn on
    /// each call and GUI.Button returns true only during a click's event. Each button is an
    /// invisible GUI.Button using GUIStyle.none, followed by a DrawTexture on the same rectangle,
    /// so the artwork is what the player sees and clicks. Draw order: balance, item grid, error
    /// line, toggle button, then the confirmation dialog.
    /// </summary>
    void OnGUI()
    {
        if (showShopBtn)
        {
            // Re-verifies the balance on every call, so a mismatched balance is zeroed as soon as
            // the shop UI is drawn.
            totalCoinsAllTime = GetCoins();

            if (showShopMenu)
            {
                // Checks before setting, so enabled is written only when it actually changes.
                if (!backgroundCanvas.enabled)
                {
                    backgroundCanvas.enabled = true;
                }

                if (logoCanvas.enabled)
                {
                    logoCanvas.enabled = false;
                }

                showShopButton = btnShopClosed;

                //funds
                GUI.DrawTexture(new Rect(Screen.width/2 - (Screen.height*.15f) - buttonSpacing - (Screen.height * .3f) - 32, guiMinimalStartPos + 20, 32, 32), coinIcon);

                string funds = "Total Coins: " + totalCoinsAllTime;
                fundsToCharArray = funds.ToCharArray();

                // Starts after the 32-pixel coin icon.
                accumulatedCharWidth = 32f;

                for (int i = 0; i < fundsToCharArray.Length; i++)
                {
                    // Each character is drawn as its own texture from FontSpriteManager's
                    // "NormalFont" set and moves x on by that texture's width.
                    Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", fundsToCharArray[i]);
                    GUI.DrawTexture(new Rect(Screen.width / 2 - (Screen.height * .15f) - buttonSpacing - (Screen.height * .3f) - 32 + accumulatedCharWidth, guiMinimalStartPos + 20, charTexture.width, charTexture.height), charTexture);
                    accumulatedCharWidth += charTexture.width;
                }

                //items
                if (!clickedItemBtn)
                {
                    // Tiles are Screen.height*.3 square, in three columns around the screen
                    // centre. At 1920x1080 the top row sits at y = 540 - 216 - 2 = 322 with x =
                    // 449, 798 and 1147, which leaves buttonSpacing (25) between tiles.
                    if (GUI.Button(new Rect((Screen.width / 2) - (Screen.height * .3f) - buttonSpacing - (Screen.height * .15f), Screen.height / 2 - (Screen.height * 0.2f) - 2, Screen.height * .3f, Screen.height * .3f), string.Empty, GUIStyle.none))
                    {
                        soundEffects.PlayButtonSfx();
                        itemName = "SpeedUp";
                        // Clicking a tile only records the choice; the purchase happens after Yes
                        // in the dialog.
                        clickedItemBtn = true;
                        showShopErrorMessage = false;
                    }
                    GUI.DrawTexture(
                        new Rect((Screen.width / 2) - (Screen.height * .3f) - buttonSpacing - (Screen.height * .15f), (Screen.height / 2) - (Screen.height * 0.2f) - 2, Screen.height * .3f, Screen.height * .3f), btnSpeedItem);

                    // Coin icon at the tile's top-left corner; the price digits follow it 32
                    // pixels to the right.
                    GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.height * .3f) - buttonSpacing - (Screen.height * .15f), (Screen.height / 2) - (Screen.height * 0.2f) - 2, 32, 32), coinIcon);

                    char[] buyAmountToCost = speedUpItemCost.ToString().ToCharArray();
                    accumulatedCharWidth = 0f;
                    for (int i = 0; i < buyAmountToCost.Length; i++)
                    {
                        Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", buyAmountToCost[i]);
                        GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.height * .3f) - buttonSpacing - (Screen.height * .15f) + 32 + accumulatedCharWidth, (Screen.height / 2) - (Screen.height * 0.2f) - 2, charTexture.width, charTexture.height), charTexture);
                        accumulatedCharWidth += charTexture.width;
                    }


                    charX = 0f;
                    // The "n/max" label sits near the tile's bottom: at height 1080, y = 322 - 35
                    // + 324 = 611, which is 35 pixels above the lower edge.
                    string currentBuyAmount = speedUpItemAmount.ToString() + "/" + speedUpItemAmountMAX.ToString();

                    char[] currentBuyAmountToCharArray = currentBuyAmount.ToCharArray();
                    for (int i = 0; i < currentBuyAmountToCharArray.Length; i++)
                    {
                        Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", currentBuyAmountToCharArray[i]);
                        GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.height * .3f) - buttonSpacing - (Screen.height * .15f) + charX, (Screen.height / 2) - (Screen.height * 0.2f) - 35 + (Screen.height * .3f), charTexture.width, charTexture.height), charTexture);
                        charX += charTexture.width;
                    }

                    // The middle tile is centred on the screen, with x = width/2 - height*.15.
                    if (GUI.Button(new Rect((Screen.width / 2) - (Screen.height * .15f), Screen.height / 2 - (Screen.height * 0.2f) - 2, Screen.height * .3f, Screen.height * .3f), string.Empty, GUIStyle.none))
                    {
                        soundEffects.PlayButtonSfx();
                        itemName = "CleanScreen";
                        clickedItemBtn = true;
                        showShopErrorMessage = false;
                    }
                    GUI.DrawTexture(
                        new Rect((Screen.width / 2) - (Screen.height * .15f), (Screen.height / 2) - (Screen.height * 0.2f) - 2, Screen.height * .3f, Screen.height * .3f), btnCleanScreen);
                    GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.height * .15f), (Screen.height / 2) - (Screen.height * 0.2f) - 2, 32, 32), coinIcon);

                    char[] buyAmountToCost2 = cleanScreenItemCost.ToString().ToCharArray();
                    accumulatedCharWidth = 0f;
                    for (int i = 0; i < buyAmountToCost2.Length; i++)
                    {
                        Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", buyAmountToCost2[i]);
                        GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.height * .15f) + 32 + accumulatedCharWidth, (Screen.height / 2) - (Screen.height * 0.2f) - 2, charTexture.width, charTexture.height), charTexture);
                        accumulatedCharWidth += charTexture.width;
                    }


                    charX = 0f;
                    string currentBuyAmount2 = cleanScreenItemAmount.ToString() + "/" + cleanScreenItemAmountMAX.ToString();
                    char[] currentBuyAmountToCharArray2 = currentBuyAmount2.ToCharArray();
                    for (int i = 0; i < currentBuyAmountToCharArray2.Length; i++)
                    {
                        Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", currentBuyAmountToCharArray2[i]);
                        GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.height * .15f) + charX, (Screen.height / 2) - (Screen.height * 0.2f) - 35 + (Screen.height * .3f), charTexture.width, charTexture.height), charTexture);
                        charX += charTexture.width;
                    }


                    // The right tile starts buttonSpacing past the middle tile's right edge.
                    if (GUI.Button(new Rect((Screen.width / 2) + (Screen.height * .15f) + buttonSpacing, Screen.height / 2 - (Screen.height * 0.2f) - 2, Screen.height * .3f, Screen.height * .3f), string.Empty, GUIStyle.none))
                    {
                        soundEffects.PlayButtonSfx();
                        itemName = "Warp";
                        clickedItemBtn = true;
                        showShopErrorMessage = false;
                    }
                    GUI.DrawTexture(
                        new Rect((Screen.width / 2) + (Screen.height * .15f) + buttonSpacing, (Screen.height / 2) - (Screen.height * 0.2f) - 2, Screen.height * .3f, Screen.height * .3f), btnWarpItem);
                    GUI.DrawTexture(new Rect((Screen.width / 2) + (Screen.height * .15f) + buttonSpacing, (Screen.height / 2) - (Screen.height * 0.2f) - 2, 32, 32), coinIcon);

                    char[] buyAmountToCost3 = warpItemCost.ToString().ToCharArray();
                    accumulatedCharWidth = 0f;
                    for (int i = 0; i < buyAmountToCost3.Length; i++)
                    {
                        Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", buyAmountToCost3[i]);
                        GUI.DrawTexture(new Rect((Screen.width / 2) + buttonSpacing + (Screen.height * .15f) + 32 + accumulatedCharWidth, (Screen.height / 2) - (Screen.height * 0.2f) - 2, charTexture.width, charTexture.height), charTexture);
                        accumulatedCharWidth += charTexture.width;
                    }


                    charX = 0f;

                    string currentBuyAmount3 = warpItemAmount.ToString() + "/" + warpItemAmountMAX.ToString();
                    char[] currentBuyAmountToCharArray3 = currentBuyAmount3.ToCharArray();
                    for (int i = 0; i < currentBuyAmountToCharArray3.Length; i++)
                    {
                        Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", currentBuyAmountToCharArray3[i]);
                        GUI.DrawTexture(new Rect((Screen.width / 2) + (Screen.height * .15f) + buttonSpacing + charX, (Screen.height / 2) + (Screen.height * .1f) - 35, charTexture.width, charTexture.height), charTexture);
                        charX += charTexture.width;
                    }

                    // The second row is at y = 540 + 108 + 7 = 655 at height 1080, just below the
                    // first row's bottom at 646. While a skin is locked its tile is a button with
                    // a price; once the flag is 1, only the artwork and "BOUGHT" are drawn and the
                    // tile cannot be clicked.
                    if (PlayerPrefs.GetInt("NinjaSkin") == 0)
                    {
                        ninjaSkinLockString = "LOCKED";

                        if (GUI.Button(new Rect((Screen.width / 2) - (Screen.height * .3f) - buttonSpacing - (Screen.height * .15f), (Screen.height / 2) + (Screen.height * 0.1f) + 2 + 5, Screen.height * .3f, Screen.height * .3f), string.Empty, GUIStyle.none))
                        {
                            soundEffects.PlayButtonSfx();
                            itemName = "NinjaSkin";
                            clickedItemBtn = true;
                            showShopErrorMessage = false;
                        }
                        GUI.DrawTexture(
                            new Rect((Screen.width / 2) - (Screen.height * .3f) - buttonSpacing - (Screen.height * .15f), (Screen.height / 2) + (Screen.height * 0.1f) + 2 + 5, Screen.height * .3f, Screen.height * .3f), btnNinjaSkin);
                        GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.height * .3f) - buttonSpacing - (Screen.height * .15f), (Screen.height / 2) + (Screen.height * 0.1f) + 2 + 5, 32, 32), coinIcon);

                        char[] buyAmountToCost4 = ninjaSkinCost.ToString().ToCharArray();
                        charWidthNinja = 0f;
                        for (int i = 0; i < buyAmountToCost4.Length; i++)
                        {
                            Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", buyAmountToCost4[i]);
                            GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.height * .3f) - buttonSpacing - (Screen.height * .15f) + 32 + charWidthNinja, (Screen.height / 2) + (Screen.height * 0.1f) + 2 + 5, charTexture.width, charTexture.height), charTexture);
                            charWidthNinja += charTexture.width;
                        }

                    } else if (PlayerPrefs.GetInt("NinjaSkin") == 1) {
                        GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.height * .3f) - buttonSpacing - (Screen.height * .15f), (Screen.height / 2) + (Screen.height * 0.1f) + 5, Screen.height * .3f, Screen.height * .3f), btnNinjaSkin);
                        ninjaSkinLockString = "BOUGHT";
                    }

                    charX = 0f;
                    char[] ninjaSkinLockedCharArray = ninjaSkinLockString.ToCharArray();

                    for (int i = 0; i < ninjaSkinLockedCharArray.Length; i++)
                    {
                        Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", ninjaSkinLockedCharArray[i]);
                        GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.height * .3f) - buttonSpacing - (Screen.height * .15f) + charX, (Screen.height / 2) + (Screen.height * 0.1f) - 35 + (Screen.height * .3f) + 5, charTexture.width, charTexture.height), charTexture);
                        charX += charTexture.width;
                    }


                    // The pirate skin takes the middle column of the second row and follows the
                    // same locked/bought rules.
                    if (PlayerPrefs.GetInt("PirateSkin") == 0)
                    {
                        pirateSkinLockString = "LOCKED";


                        if (GUI.Button(new Rect((Screen.width / 2) - (Screen.height * .15f), (Screen.height / 2) + (Screen.height * .1f) + 2 + 5, Screen.height * .3f, Screen.height * .3f), string.Empty, GUIStyle.none))
                        {
                            soundEffects.PlayButtonSfx();
                            itemName = "PirateSkin";
                            clickedItemBtn = true;
                            showShopErrorMessage = false;
                        }
                        GUI.DrawTexture(
                            new Rect((Screen.width / 2) - (Screen.height * .15f), (Screen.height / 2) + (Screen.height * 0.1f) + 2 + 5, Screen.height * .3f, Screen.height * .3f), btnPirateSkin);
                        GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.height * .15f), (Screen.height / 2) + (Screen.height * 0.1f) + 5, 32, 32), coinIcon);

                        char[] buyAmountToCost5 = pirateSkinCost.ToString().ToCharArray();
                        charWidthPirate = 0f;
                        for (int i = 0; i < buyAmountToCost5.Length; i++)
                        {
                            Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", buyAmountToCost5[i]);
                            GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.height * .15f) + 32 + charWidthPirate, (Screen.height / 2) + (Screen.height * .1f) + 5, charTexture.width, charTexture.height), charTexture);
                            charWidthPirate += charTexture.width;
                        }

                    } else if (PlayerPrefs.GetInt("PirateSkin") == 1) {
                        GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.height * .15f), (Screen.height / 2) + (Screen.height * 0.1f) + 2 + 5, Screen.height * .3f, Screen.height * .3f), btnPirateSkin);
                        pirateSkinLockString = "BOUGHT";
                    }

                    charX = 0f;
                    char[] pirateSkinLockedCharArray = pirateSkinLockString.ToCharArray();

                    for (int i = 0; i < pirateSkinLockedCharArray.Length; i++)
                    {
                        Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", pirateSkinLockedCharArray[i]);
                        GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.height * .15f) + charX, (Screen.height / 2) + (Screen.height * .1f) - 35 + (Screen.height * .3f) + 5, charTexture.width, charTexture.height), charTexture);
                        charX += charTexture.width;
                    }


                }

                // Drawn whether or not the dialog is open, at guiMinimalStartPos + 64. Its x
                // starts Screen.width*.05 right of the base, so at 1920 wide it begins at 385 + 96
                // = 481.
                if (showShopErrorMessage)
                {
                    char[] shopErrorMessageChars = shopErrorMessage.ToCharArray();
                    accumulatedCharWidth = Screen.width * .05f;
                    for (int i = 0; i < shopErrorMessageChars.Length; i++)
                    {
                        Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", shopErrorMessageChars[i]);
                        GUI.DrawTexture(new Rect(Screen.width / 2 - (Screen.height*.15f) - buttonSpacing - (Screen.height * .3f) - 64 + accumulatedCharWidth, guiMinimalStartPos + 64, charTexture.width, charTexture.height), charTexture);
                        accumulatedCharWidth += charTexture.width;
                    }

                }

            } else {
                // Closed state: the toggle shows the open texture, the background is hidden and
                // the logo is shown.
                showShopButton = btnShopOpen;

                if (backgroundCanvas.enabled)
                {
                    backgroundCanvas.enabled = false;
                }
                if (!logoCanvas.enabled)
                {
                    logoCanvas.enabled = true;
                }
            }

            // Toggle button in the bottom-right corner, Screen.height*.2 square, 10 pixels from
            // the right edge and 5 from the bottom; at 1920x1080 it sits at x = 1694, y = 859.
            if (GUI.Button(new Rect(Screen.width - (Screen.height * 0.2f) - 10, Screen.height - (Screen.height * 0.2f) - 5, Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, GUIStyle.none))
            {
                showShopErrorMessage = false;
                soundEffects.PlayButtonSfx();
                if (!showShopMenu)
                {
                    // Opening hides the options button and any options menu or message, and shows
                    // the ad banner. Closing brings back only the options button and hides the
                    // banner.
                    showShopMenu = true;
                    Options.showOptionsBtn = false;
                    Options.showOptionsMenu = false;
                    Options.showDelBtn = false;
                    Options.showDelMsg = false;

                    AdsManager.bannerView.Show();
                }
                else
                {
                    showShopMenu = false;
                    Options.showOptionsBtn = true;
                    Options.showOptionsMenu = false;
                    Options.showDelBtn = false;
                    Options.showDelMsg = false;

                    // Cancels any pending confirmation, so reopening the shop shows the grid
                    // rather than an old dialog.
                    clickedItemBtn = false;
                    AdsManager.bannerView.Hide();
                }
            }

            GUI.DrawTexture(
                new Rect(Screen.width - (Screen.height * 0.2f) - 10, Screen.height - (Screen.height * 0.2f) - 5, Screen.height * 0.2f, Screen.height * 0.2f), showShopButton);

            // Confirmation dialog. The question starts at width/2 - 238 (722 at 1920 wide), 64
            // pixels above the centre line. The Yes tile ends 10 pixels left of centre and the No
            // tile starts 10 pixels right of it, both Screen.height*.2 square.
            if (clickedItemBtn)
            {
                switch (itemName)
                {
                    case "SpeedUp":

                        string buyItemQuestion = "Buy Speed Up - item?";
                        char[] buyItemQuestionToCharArray = buyItemQuestion.ToCharArray();
                        accumulatedCharWidth = 0f;
                        for (int i = 0; i < buyItemQuestionToCharArray.Length; i++)
                        {
                            Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", buyItemQuestionToCharArray[i]);
                            GUI.DrawTexture(new Rect(Screen.width / 2 - 288 + accumulatedCharWidth + 50, (Screen.height / 2) - 64, charTexture.width, charTexture.height), charTexture);
                            accumulatedCharWidth += charTexture.width;
                        }


                        if (GUI.Button(new Rect((Screen.width / 2) - 10 - (Screen.height * .2f), Screen.height / 2, Screen.height * .2f, Screen.height * .2f), string.Empty, GUIStyle.none))
                        {
                            soundEffects.PlayButtonSfx();
                            BuyItem(itemName, speedUpItemCost);
                            // Saves the count with its hash so the next Start accepts it; this
                            // also runs after BuyItem refuses, and then rewrites the unchanged
                            // value.
                            PlayerPrefs.SetInt("SpeedUpItem", speedUpItemAmount);
                            PlayerPrefs.SetInt("SpeedUpItemSecret", ItsASecretToEverybody(speedUpItemAmount));
                            Debug.Log("SpeedUpItem: " + PlayerPrefs.GetInt("SpeedUpItem"));
                            Debug.Log(speedUpItemAmount);
                            // Returns to the grid, where any error set by BuyItem stays visible
                            // until the next click.
                            clickedItemBtn = false;
                        }
                        GUI.DrawTexture(new Rect((Screen.width / 2) - 10 - (Screen.height * .2f), Screen.height / 2, Screen.height * .2f, Screen.height * .2f), btnYes);

                        if (GUI.Button(new Rect((Screen.width / 2) + 10, Screen.height / 2, Screen.height * .2f, Screen.height * .2f), string.Empty, GUIStyle.none))
                        {
                            soundEffects.PlayButtonSfx();
                            // No only closes the dialog; nothing is bought or saved.
                            clickedItemBtn = false;
                        }
                        GUI.DrawTexture(new Rect((Screen.width / 2) + 10, Screen.height / 2, Screen.height * .2f, Screen.height * .2f), btnNo);
                        break;

                    case "CleanScreen":

                        string buyItemQuestion2 = "Buy Clean Screen - item?";
                        char[] buyItemQuestionToCharArray2 = buyItemQuestion2.ToCharArray();
                        accumulatedCharWidth = 0f;
                        for (int i = 0; i < buyItemQuestionToCharArray2.Length; i++)
                        {
                            Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", buyItemQuestionToCharArray2[i]);
                            GUI.DrawTexture(new Rect(Screen.width / 2 - 288 + accumulatedCharWidth + 50, (Screen.height / 2) - 64, charTexture.width, charTexture.height), charTexture);
                            accumulatedCharWidth += charTexture.width;
                        }


                        if (GUI.Button(new Rect((Screen.width / 2) - 10 - (Screen.height * .2f), Screen.height / 2, Screen.height * .2f, Screen.height * .2f), string.Empty, GUIStyle.none))
                        {
                            soundEffects.PlayButtonSfx();
                            BuyItem(itemName, cleanScreenItemCost);
                            PlayerPrefs.SetInt("CleanScreenItem", cleanScreenItemAmount);
                            PlayerPrefs.SetInt("CleanScreenItemSecret", ItsASecretToEverybody(cleanScreenItemAmount));
                            Debug.Log("CleanScreenItem: " + PlayerPrefs.GetInt("CleanScreenItem"));
                            Debug.Log(cleanScreenItemAmount);
                            clickedItemBtn = false;
                        }
                        GUI.DrawTexture(new Rect((Screen.width / 2) - 10 - (Screen.height * .2f), Screen.height / 2, Screen.height * .2f, Screen.height * .2f), btnYes);

                        if (GUI.Button(new Rect((Screen.width / 2) + 10, Screen.height / 2, Screen.height * .2f, Screen.height * .2f), string.Empty, GUIStyle.none))
                        {
                            soundEffects.PlayButtonSfx();
                            clickedItemBtn = false;
                        }
                        GUI.DrawTexture(new Rect((Screen.width / 2) + 10, Screen.height / 2, Screen.height * .2f, Screen.height * .2f), btnNo);
                        break;

                    case "Warp":

                        string buyItemQuestion3 = "Buy Warp - item?";
                        char[] buyItemQuestionToCharArray3 = buyItemQuestion3.ToCharArray();
                        accumulatedCharWidth = 0f;
                        for (int i = 0; i < buyItemQuestionToCharArray3.Length; i++)
                        {
                            Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", buyItemQuestionToCharArray3[i]);
                            GUI.DrawTexture(new Rect(Screen.width / 2 - 288 + accumulatedCharWidth + 50, (Screen.height / 2) - 64, charTexture.width, charTexture.height), charTexture);
                            accumulatedCharWidth += charTexture.width;
                        }


                        if (GUI.Button(new Rect((Screen.width / 2) - 10 - (Screen.height * .2f), Screen.height / 2, Screen.height * .2f, Screen.height * .2f), string.Empty, GUIStyle.none))
                        {
                            soundEffects.PlayButtonSfx();
                            BuyItem(itemName, warpItemCost);
                            PlayerPrefs.SetInt("WarpItem", warpItemAmount);
                            PlayerPrefs.SetInt("WarpItemSecret", ItsASecretToEverybody(warpItemAmount));
                            Debug.Log("WarpItem: " + PlayerPrefs.GetInt("WarpItem"));
                            Debug.Log(warpItemAmount);
                            clickedItemBtn = false;
                        }
                        GUI.DrawTexture(new Rect((Screen.width / 2) - 10 - (Screen.height * .2f), Screen.height / 2, Screen.height * .2f, Screen.height * .2f), btnYes);

                        if (GUI.Button(new Rect((Screen.width / 2) + 10, Screen.height / 2, Screen.height * .2f, Screen.height * .2f), string.Empty, GUIStyle.none))
                        {
                            soundEffects.PlayButtonSfx();
                            clickedItemBtn = false;
                        }
                        GUI.DrawTexture(new Rect((Screen.width / 2) + 10, Screen.height / 2, Screen.height * .2f, Screen.height * .2f), btnNo);
                        break;

                    case "NinjaSkin":

                        string buyItemQuestion4 = "Buy Ninja - skin?";
                        char[] buyItemQuestionToCharArray4 = buyItemQuestion4.ToCharArray();
                        // Same left-to-right glyph layout as the other questions, with
                        // charWidthNinja as the running offset.
                        charWidthNinja = 0f;
                        for (int i = 0; i < buyItemQuestionToCharArray4.Length; i++)
                        {
                            Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", buyItemQuestionToCharArray4[i]);
                            GUI.DrawTexture(new Rect(Screen.width / 2 - 288 + charWidthNinja + 50, (Screen.height / 2) - 64, charTexture.width, charTexture.height), charTexture);
                            charWidthNinja += charTexture.width;
                        }


                        if (GUI.Button(new Rect((Screen.width / 2) - 10 - (Screen.height * .2f), Screen.height / 2, Screen.height * .2f, Screen.height * .2f), string.Empty, GUIStyle.none))
                        {
                            soundEffects.PlayButtonSfx();
                            // Skin purchases are saved inside BuyItem, so only logging follows
                            // here.
                            BuyItem(itemName, ninjaSkinCost);

                            Debug.Log("NinjaSkin: " + PlayerPrefs.GetInt("NinjaSkin"));
                            Debug.Log(PlayerPrefs.GetInt("NinjaSkinSecret"));

                            clickedItemBtn = false;
                        }
                        GUI.DrawTexture(new Rect((Screen.width / 2) - 10 - (Screen.height * .2f), Screen.height / 2, Screen.height * .2f, Screen.height * .2f), btnYes);

                        if (GUI.Button(new Rect((Screen.width / 2) + 10, Screen.height / 2, Screen.height * .2f, Screen.height * .2f), string.Empty, GUIStyle.none))
                        {
                            soundEffects.PlayButtonSfx();
                            clickedItemBtn = false;
                        }
                        GUI.DrawTexture(new Rect((Screen.width / 2) + 10, Screen.height / 2, Screen.height * .2f, Screen.height * .2f), btnNo);
                        break;

                    case "PirateSkin":

                        string buyItemQuestion5 = "Buy Pirate - skin?";
                        char[] buyItemQuestionToCharArray5 = buyItemQuestion5.ToCharArray();
                        accumulatedCharWidth = 0f;
                        for (int i = 0; i < buyItemQuestionToCharArray5.Length; i++)
                        {
                            Texture charTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", buyItemQuestionToCharArray5[i]);
                            GUI.DrawTexture(new Rect(Screen.width / 2 - 288 + accumulatedCharWidth + 50, (Screen.height / 2) - 64, charTexture.width, charTexture.height), charTexture);
                            accumulatedCharWidth += charTexture.width;
                        }


                        if (GUI.Button(new Rect((Screen.width / 2) - 10 - (Screen.height * .2f), Screen.height / 2, Screen.height * .2f, Screen.height * .2f), string.Empty, GUIStyle.none))
                        {
                            soundEffects.PlayButtonSfx();
                            BuyItem(itemName, pirateSkinCost);

                            Debug.Log("PirateSkin: " + PlayerPrefs.GetInt("PirateSkin"));
                            Debug.Log(PlayerPrefs.GetInt("PirateSkinSecret"));
                            clickedItemBtn = false;
                        }
                        GUI.DrawTexture(new Rect((Screen.width / 2) - 10 - (Screen.height * .2f), Screen.height / 2, Screen.height * .2f, Screen.height * .2f), btnYes);

                        if (GUI.Button(new Rect((Screen.width / 2) + 10, Screen.height / 2, Screen.height * .2f, Screen.height * .2f), string.Empty, GUIStyle.none))
                        {
                            soundEffects.PlayButtonSfx();
                            clickedItemBtn = false;
                        }
                        GUI.DrawTexture(new Rect((Screen.width / 2) + 10, Screen.height / 2, Screen.height * .2f, Screen.height * .2f), btnNo);
                        break;
                }
            }
        }
    }
}
