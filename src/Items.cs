using UnityEngine;
using System.Collections.Generic; //Lists

/// <summary>
/// Each pickup's effect is picked from its enum value, which Start caches as an int. Every
/// collected item returns to CoinSpawner.coinPool.
/// </summary>
public class Items : MonoBehaviour
{
    public static int extraCoinsAdded = 20; //Amount of coins to add to coinsTotal when collected
    public static float extraSpeed = 5f; //The amount of speed to add when the speed up item is collected
    public static float maxWarpTime = 2.5f; // Max time the player will be warping
    public static float warpSpeed = 500f; // Speed to set while warping
    public enum ItemsEnum { ExtraCoins, SpeedUp, SamuraiSword, PlayerWarp, CleanScreen } // List of items as an enum
    public ItemsEnum item; // The currently selected item
    public static bool speedUpCollected;
    public static bool cleanScreenCollected;
    public static bool warpCollected;

    private GameObject playerObject; //Used to access the player object via code.
    private int itemChoice;

    // A simple way to encode the value of the clean screen amount with a key, to avoid cheating on gold values.
    int ItsASecretToEverybody(float incomingScore)
    {
        // The hash includes the device identifier, so a stored value only matches the amount on
        // the same device.
        string aString = SystemInfo.deviceUniqueIdentifier + incomingScore.ToString() + "ItsASecretToEverybody";
        return aString.GetHashCode();
    }

    /////////////////////ITEMS FUNCTIONS///////////////////////

    //adds the specified amount of coins to the total coins
    public void addCoins()
    {
        GameManager.coinsTotal += extraCoinsAdded;
    }

    //Adds a specified amount of speed to the players movement speed
    public void SpeedUp()
    {
        playerObject.GetComponent<PlayerControls>().moveSpeed += extraSpeed;
    }


    private void samuraiSword()
    {

    }

    //sets the player to an automatic forward move with a high move speed
    public void playerWarp()
    {
        // Warp does not restack. currentSpeed must be saved before moveSpeed is overwritten, so
        // the pre-warp speed can be restored.
        if(PlayerControls.isWarping == false)
        {
            playerObject.GetComponent<PlayerControls>().functionStartTime = Time.time;
            playerObject.GetComponent<PlayerControls>().currentSpeed = playerObject.GetComponent<PlayerControls>().moveSpeed;
            playerObject.GetComponent<PlayerControls>().moveSpeed = warpSpeed;
            playerObject.transform.eulerAngles = new Vector3(40, 0, 0);
            playerObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            PlayerControls.isWarping = true;
        }
    }
    //////////////////////////////////////////////////////

    // Use this for initialization
    void Start()
    {
        // The case numbers in OnTriggerEnter follow the enum's declaration order. Reordering the
        // enum changes which effect each item runs.
        itemChoice = (int)item;
        // This requires a GameManager on the main camera.
        playerObject = Camera.main.GetComponent<GameManager>().player;
    }

    void OnTriggerEnter(Collider col)
    {
        // Pickups are ignored during warp and stay active.
        if (col.transform.tag == "Player" && PlayerControls.isWarping == false)
        {
            switch (itemChoice)
            {
                case 0: //Coin
                    // On collision with the player the extra coins item will be disabled and the total amount of coins is increased
                    addCoins();
                    CoinSpawner.coinPool.Add(this.gameObject);
                    this.gameObject.SetActive(false);
                    break;
                case 1: //SpeedUp
                    SpeedUp();
                    CoinSpawner.coinPool.Add(this.gameObject);
                    this.gameObject.SetActive(false);
                    break;
                case 2: //Sword
                    break;
                case 3: //Warp
                    playerWarp();
                    CoinSpawner.coinPool.Add(this.gameObject);
                    this.gameObject.SetActive(false);
                    break;
                case 4: //Cleanscreen
                    cleanScreenCollected = true;
                    // The amount is capped at cleanScreenItemAmountMAX but saved anyway, so a
                    // pickup at the cap still counts as collected.
                    if (ShopManager.cleanScreenItemAmount < ShopManager.cleanScreenItemAmountMAX)
                    {
                        ShopManager.cleanScreenItemAmount++;
                    }
                    PlayerPrefs.SetInt("CleanScreenItem", ShopManager.cleanScreenItemAmount);
                    // The check value must be rewritten every time the amount is saved, or the
                    // stored pair stops matching. The int amount is hashed through the float
                    // overload's ToString.
                    PlayerPrefs.SetInt("CleanScreenItemSecret", ItsASecretToEverybody(ShopManager.cleanScreenItemAmount));

                    CoinSpawner.coinPool.Add(this.gameObject);
                    this.gameObject.SetActive(false);
                    break;
                default:
                    Debug.Log("The item was not recognized!");
                    break;
            }
        }
    }
}
