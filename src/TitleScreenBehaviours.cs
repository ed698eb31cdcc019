using UnityEngine;

/// <summary>
/// The title scene's start button. It is hidden while the shop or the options menu is open, and
/// a press loads the game scene.
/// </summary>
public class TitleScreenBehaviours : MonoBehaviour
{
    public static bool pressedStartGame;
    public static bool showStartBtn = true;

    public Texture btnStart;
    public AudioManager soundEffects;

    void OnGUI()
    {
        if (showStartBtn && !ShopManager.showShopMenu && !Options.showOptionsMenu)
        {
            if (GUI.Button(new Rect(Screen.width / 2 - Screen.height * 0.2f, Screen.height - Screen.height * 0.25f - 5, Screen.height * 0.4f, Screen.height * 0.2f), string.Empty, GUIStyle.none))
            {
                soundEffects.PlayButtonSfx();
                pressedStartGame = true;
                showStartBtn = false;
                Application.LoadLevel("GoroGoroHero");
            }
            GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.height * 0.2f, Screen.height - Screen.height * 0.25f - 5, Screen.height * 0.4f, Screen.height * 0.2f), btnStart);
        }
    }
}
