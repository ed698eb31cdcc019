using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class applies the same pickup effects as Items, with the player looked up in Start.
/// </summary>
public class ItemsFunctions : MonoBehaviour
{
    public static float extraSpeed = 5f; //The amount of speed to add when the speed up item is collected
    public static float maxWarpTime = 2.5f; // Max time the player will be warping
    public static float warpSpeed = 500f; // Speed to set while warping

    private GameObject playerObject; //Used to access the player object via code.

    /////////////////////ITEMS FUNCTIONS///////////////////////

    //adds the specified amount of coins to the total coins
    public void AddCoins()
    {
        GameManager.coinsTotal += Items.extraCoinsAdded;
    }

    //Adds a specified amount of speed to the players movement speed
    public void SpeedUp()
    {
        // This reads Items.extraSpeed, so the speed bonus is set in one place for both classes.
        playerObject.GetComponent<PlayerControls>().moveSpeed += Items.extraSpeed;
    }


    private void samuraiSword()
    {

    }

    //sets the player to an automatic forward move with a high move speed
    public void playerWarp()
    {
        if (PlayerControls.isWarping == false)
        {
            playerObject.GetComponent<PlayerControls>().functionStartTime = Time.time;
            // The speed is saved before it is replaced below, so the pre-warp value is kept in
            // currentSpeed.
            playerObject.GetComponent<PlayerControls>().currentSpeed = playerObject.GetComponent<PlayerControls>().moveSpeed;
            // This uses this class's warpSpeed, not Items.warpSpeed.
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
        // This requires a GameManager on the main camera.
        playerObject = Camera.main.GetComponent<GameManager>().player;
    }
}
