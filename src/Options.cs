/*
 * Runs the options screen through immediate-mode GUI and keeps the chosen player skin in
 * PlayerPrefs. Start checks each of the three skin flags against a stored hash made by
 * ItsASecretToEverybody, and resets any flag whose hash does not match. Every OnGUI call first
 * paints the player mesh from the static skin flags, then reloads those flags from PlayerPrefs. It
 * then draws either the open menu (delete-all with a yes/no prompt, skin buttons, preview camera,
 * leaderboard) or the closed state. A single toggle button switches between the two and flips shop
 * and banner visibility through ShopManager and AdsManager statics.
 */
using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviour
{
	/// <summary>
	/// When false, OnGUI draws no buttons but still applies and reloads the skin.
	/// </summary>
	public static bool showOptionsBtn = true;
	/// <summary>
	/// Open or closed state of the menu, flipped by the toggle button at the end of OnGUI.
	/// </summary>
	public static bool showOptionsMenu;

	public static string skinName;

	/// <summary>
	/// Each assignment in this file sets one of these three true and the other two false; they
	/// mirror the PlayerPrefs flags read in every OnGUI call.
	/// </summary>
	public static bool defaultSkinActive;
	public static bool ninjaSkinActive;
	public static bool pirateSkinActive; 

	/// <summary>
	/// showDelBtn shows the delete-all button and showDelMsg the prompt; pressing delete swaps
	/// them, and yes or no swaps them back.
	/// </summary>
	public static bool showDelBtn;
	public static bool showDelMsg;

	public Texture btnShopOpen;
	public Texture btnShopClose;

	public AudioManager soundEffects;

	public Texture btnDeleteAll;
	public Texture btnYes;
	public Texture btnNo;

	public Image logoCanvas;
	public Image backgroundCanvas;

	public GameObject playerMesh;

	public Texture defaultSkin;
	public Texture ninjaSkin;
	public Texture pirateSkin;

	public Texture btnDefaultSkin;
	public Texture btnNinjaSkin;
	public Texture btnNinjaSkinLocked;
	public Texture btnPirateSkin;
	public Texture btnPirateSkinLocked;

	public Texture leaderboardBtnTexture;

	public Camera optionsCamera;

	public float guiMinimalStartPos;

	/// <summary>
	/// Running x offsets for glyph-by-glyph text; each is reset to zero before its label is drawn
	/// and grows by each glyph's width.
	/// </summary>
	private float charWidthDefaultSkin;
	private float charWidthNinjaSkin;
	private float charWidthPirateSkin;

	private float charX;
	private string aspectRatio;
	private string optionsBtnText;
	public float buttonSpacing = 10f;
	/// <summary>
	/// Glyphs of the ACTIVE label, filled in Start so OnGUI does not split the string on every
	/// call.
	/// </summary>
	private char[] activatedCharArray;
	private string activated = "ACTIVE";
	private float charWidthDelConfirm;
	
	private Texture showShopButton;

	/// <summary>
	/// Hashes the device identifier, the value as text and a fixed suffix into an int. Start and
	/// the skin buttons store this next to each skin flag, and a flag written without its matching
	/// hash fails the check in Start. Only 0 and 1 are passed in this file, so the text is 0 or 1.
	/// </summary>
	private int ItsASecretToEverybody(float incomingScore)
	{
		string theFinalStringSequence = SystemInfo.deviceUniqueIdentifier + incomingScore.ToString() + "SECRET_SALT_PLACEHOLDER";

		return theFinalStringSequence.GetHashCode();
	}

	void Start()
	{
		// Sound source for every button click below; it has to sit on this same GameObject.
		soundEffects = GetComponent<AudioManager>();

		// Missing keys read as 0 for both flag and check. On a first run the check 0 will usually
		// differ from the hash of 0, so this branch writes the initial pair. Any mismatch forces
		// the flag to 0, writes a matching check and also zeroes the clean screen item count.
		if(PlayerPrefs.GetInt("DefaultSkinActiveSecret") != ItsASecretToEverybody(PlayerPrefs.GetInt("DefaultSkinActive")))
		{
			Debug.Log("DefaultSkinActive not correct: setting back to zero");
			ShopManager.cleanScreenItemAmount = 0;
			PlayerPrefs.SetInt("DefaultSkinActive", 0);
			PlayerPrefs.SetInt("DefaultSkinActiveSecret", ItsASecretToEverybody(0));
		}
		else
		{
			Debug.Log("Default Skin seems to be fine");
		}

		if(PlayerPrefs.GetInt("NinjaSkinActiveSecret") != ItsASecretToEverybody(PlayerPrefs.GetInt("NinjaSkinActive")))
		{
			Debug.Log("NinjaSkinActive not correct: setting back to zero");
			ShopManager.cleanScreenItemAmount = 0;
			PlayerPrefs.SetInt("NinjaSkinActive", 0);
			PlayerPrefs.SetInt("NinjaSkinActiveSecret", ItsASecretToEverybody(0));
		}
		else
		{
			Debug.Log("Ninja Skin seems to be fine");
		}

		if(PlayerPrefs.GetInt("PirateSkinActiveSecret") != ItsASecretToEverybody(PlayerPrefs.GetInt("PirateSkinActive")))
		{
			Debug.Log("PirateSkinActive not correct: setting back to zero");
			ShopManager.cleanScreenItemAmount = 0;
			PlayerPrefs.SetInt("PirateSkinActive", 0);
			PlayerPrefs.SetInt("PirateSkinActiveSecret", ItsASecretToEverybody(0));
		}
		else
		{
			Debug.Log("Pirate Skin seems to be fine");
		}

		activatedCharArray = activated.ToCharArray(); //for showing the yellow text at the side of the respective unlocked Skin

		// Camera.aspect is width over height: 16:9 is about 1.78 and passes the first test, 16:10
		// (1.6) falls into the 3:2 bucket, and anything under 1.5 is treated as 4:3.
		if(Camera.main.aspect >= 1.7) //16:9
		{
			aspectRatio = "16:9";
		}
		else if(Camera.main.aspect >= 1.5) //3:2
		{
			aspectRatio = "3:2";
		}
		else //4:3
		{
			aspectRatio = "4:3";
		}

		// Only 4:3 screens wider than 1024 pixels, such as 2048, get the larger start position.
		if (Screen.width > 1024 && aspectRatio == "4:3") 
		{
			guiMinimalStartPos = 185f;
		}
		else
		{
			guiMinimalStartPos = 70f;
		}
	}

	void OnGUI()
	{ 
		// Applies the texture from the flags as they stood after the previous call, so a change in
		// PlayerPrefs reaches the mesh one GUI call later. If no flag is true the mesh keeps its
		// current texture.
		if (defaultSkinActive)
		{
			playerMesh.GetComponent<Renderer>().material.mainTexture = defaultSkin;
		}
		else if (ninjaSkinActive)
		{
			playerMesh.GetComponent<Renderer>().material.mainTexture = ninjaSkin; 
		}
		else if (pirateSkinActive)
		{
			playerMesh.GetComponent<Renderer>().material.mainTexture = pirateSkin; 
		}
		
		// Checks default, ninja, pirate in that order, so the first flag equal to 1 wins; if none
		// is 1, the statics keep their values.
		if (PlayerPrefs.GetInt("DefaultSkinActive") == 1) 
		{
			defaultSkinActive = true;
			ninjaSkinActive = false; 
			pirateSkinActive = false; 
		} 
		else if (PlayerPrefs.GetInt("NinjaSkinActive") == 1) 
		{
			ninjaSkinActive = true;
			defaultSkinActive = false; 
			pirateSkinActive = false; 
		} 
		else if (PlayerPrefs.GetInt("PirateSkinActive") == 1) 
		{
			pirateSkinActive = true;
			defaultSkinActive = false; 
			ninjaSkinActive = false; 
		} 

		if (showOptionsBtn) 
		{
			if (showOptionsMenu) 
			{
				// Canvas states are written only when they differ.
				if (backgroundCanvas.enabled == false) 
				{
					backgroundCanvas.enabled = true;
				}

				if (logoCanvas.enabled == true) 
				{
					logoCanvas.enabled = false;
				}

				// Picks the texture drawn over the toggle button at the end of OnGUI.
				showShopButton = btnShopClose;

				GUI.depth = 0;

				if (showDelBtn) 
				{
					// Each control is an invisible button with GUIStyle.none, and the texture
					// drawn on the same rect afterwards supplies the look. With a screen 1080 high
					// the side is 216 and the top is 1080 - 648 - 10 = 422, so this square ends at
					// 638, just where the toggle button starts.
					if (GUI.Button (new Rect (Screen.width - Screen.height * 0.2f - 10f, Screen.height - Screen.height * 0.2f * 3f - 10f, Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, GUIStyle.none)) 
					{
						soundEffects.PlayButtonSfx ();
						showDelMsg = true;
						showDelBtn = false;
					}

					GUI.DrawTexture (new Rect (Screen.width - Screen.height * 0.2f - 10f, Screen.height - Screen.height * 0.2f * 3f - 10f, Screen.height * 0.2f, Screen.height * 0.2f), btnDeleteAll); 
				}

				if (showDelMsg) 
				{
					backgroundCanvas.enabled = true;
					logoCanvas.enabled = false;

					string charDelConfirm = "Reset All Progress?";
					char[] charArray = charDelConfirm.ToCharArray();
					charWidthDelConfirm = 0.0f;

					// Draws the prompt one glyph texture at a time from FontSpriteManager,
					// advancing x by each glyph's width; the line starts 238 pixels left of centre
					// and 64 above it.
					for (int i = 0; i < charArray.Length; i++)
					{
						Texture tempTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", charArray[i]);
						GUI.DrawTexture(new Rect(((Screen.width/2 - 288) + charWidthDelConfirm) + 50, (Screen.height / 2) - 64, tempTexture.width, tempTexture.height), tempTexture); 
						charWidthDelConfirm += tempTexture.width;
					}

					// Yes sits just left of centre and No just right, with a 20 pixel gap between
					// them.
					if (GUI.Button (new Rect (Screen.width / 2 - 10 - Screen.height * 0.2f, Screen.height/2, Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, GUIStyle.none)) 
					{
						soundEffects.PlayButtonSfx ();
						// Wipes every saved key, including unlocks and skin checks; the next Start
						// then writes the zero flags and their checks again. The item counts and
						// skin flags are static, so they are cleared by hand.
						PlayerPrefs.DeleteAll ();
						ShopManager.speedUpItemAmount = 0;
						ShopManager.cleanScreenItemAmount = 0;
						ShopManager.warpItemAmount = 0;
						defaultSkinActive = true;
						ninjaSkinActive = false;
						pirateSkinActive = false;
						showDelMsg = false;
						showDelBtn = true;
						TitleScreenBehaviours.showStartBtn = true;
					}
					
					GUI.DrawTexture (new Rect (Screen.width / 2 - 10 - Screen.height * 0.2f, Screen.height/2, Screen.height * 0.2f, Screen.height * 0.2f), btnYes); 

					if (GUI.Button (new Rect (Screen.width / 2 + 10, Screen.height / 2, Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, GUIStyle.none)) 
					{
						// Dismisses the prompt and brings back the delete button and the title
						// screen's start button.
						soundEffects.PlayButtonSfx ();
						showDelMsg = false;
						showDelBtn = true;
						TitleScreenBehaviours.showStartBtn = true;
					}
					
					GUI.DrawTexture (new Rect (Screen.width / 2 + 10, Screen.height/2, Screen.height * 0.2f, Screen.height * 0.2f), btnNo); 
				}
				
				// Skin buttons, preview camera and leaderboard are hidden while the prompt is up.
				if (!showDelMsg) 
				{
					// Three squares a quarter of the screen height wide start at -0.5, -0.175 and
					// +0.15 heights from centre, leaving gaps of 0.075 height between them.
					if (GUI.Button (new Rect (Screen.width / 2 - Screen.height * 0.5f, Screen.height / 2 - (Screen.height * 0.3f) - 2f, Screen.height * 0.25f, Screen.height * 0.25f), string.Empty, GUIStyle.none)) 
					{
						soundEffects.PlayButtonSfx ();
						skinName = "DefaultSkin";
						// Every skin button writes all three flags and their checks, so exactly
						// one flag is 1 and the checks in Start keep passing.
						PlayerPrefs.SetInt("DefaultSkinActive", 1);
						PlayerPrefs.SetInt("DefaultSkinActiveSecret", ItsASecretToEverybody(1));
						defaultSkinActive = true;
						PlayerPrefs.SetInt("NinjaSkinActive", 0);
						PlayerPrefs.SetInt("NinjaSkinActiveSecret", ItsASecretToEverybody(0));
						ninjaSkinActive = false;
						PlayerPrefs.SetInt("PirateSkinActive", 0);
						PlayerPrefs.SetInt("PirateSkinActiveSecret", ItsASecretToEverybody(0));
						pirateSkinActive = false;
					}
					
					GUI.DrawTexture (new Rect (Screen.width / 2 - Screen.height * 0.5f, Screen.height / 2 - (Screen.height * 0.3f) - 2f, Screen.height * 0.25f, Screen.height * 0.25f), btnDefaultSkin); 
					
					// The ACTIVE label is drawn glyph by glyph over the top-left corner of the
					// selected skin's button.
					if (defaultSkinActive) 
					{
						charWidthDefaultSkin = 0.0f;
						
						for (int i = 0; i < activatedCharArray.Length; i++) //for showing the yellow text at the side of the respective unlocked Skin
						{
							Texture tempTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", activatedCharArray[i]);
							GUI.DrawTexture(new Rect((Screen.width/2 - Screen.height * 0.5f) + charWidthDefaultSkin, (Screen.height / 2) - (Screen.height * 0.3f) - 2f, tempTexture.width, tempTexture.height), tempTexture); 
							charWidthDefaultSkin += tempTexture.width;
						}
					}
					
					// The ninja button is clickable only when its unlock key holds 1; otherwise
					// only the locked texture is drawn. The pirate button below follows the same
					// rule.
					if (PlayerPrefs.GetInt("NinjaSkin") == 1) 
					{
						if (GUI.Button (new Rect (Screen.width / 2 - (Screen.height * 0.175f), Screen.height / 2 - (Screen.height * 0.3f) - 2f, Screen.height * 0.25f, Screen.height * 0.25f), string.Empty, GUIStyle.none)) 
						{
							soundEffects.PlayButtonSfx ();
							skinName = "NinjaSkin";
							PlayerPrefs.SetInt("NinjaSkinActive", 1);
							PlayerPrefs.SetInt("NinjaSkinActiveSecret", ItsASecretToEverybody(1));
							ninjaSkinActive = true;
							PlayerPrefs.SetInt("DefaultSkinActive", 0);
							PlayerPrefs.SetInt("DefaultSkinActiveSecret", ItsASecretToEverybody(0));
							defaultSkinActive = false;
							PlayerPrefs.SetInt("PirateSkinActive", 0);
							PlayerPrefs.SetInt("PirateSkinActiveSecret", ItsASecretToEverybody(0));
							pirateSkinActive = false;
						}
						
						GUI.DrawTexture (new Rect (Screen.width / 2 - (Screen.height * 0.175f), Screen.height / 2 - (Screen.height * 0.3f) - 2f, Screen.height * 0.25f, Screen.height * 0.25f), btnNinjaSkin); 
						
						if (ninjaSkinActive) 
						{
							charWidthNinjaSkin = 0.0f;
							
							for (int i = 0; i < activatedCharArray.Length; i++) //for showing the yellow text at the side of the respective unlocked Skin
							{
								Texture tempTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", activatedCharArray[i]);
								GUI.DrawTexture(new Rect((Screen.width/2 - (Screen.height*0.175f)) + charWidthNinjaSkin, (Screen.height / 2) - (Screen.height * 0.3f) - 2f, tempTexture.width, tempTexture.height), tempTexture); 
								charWidthNinjaSkin += tempTexture.width;
							}
						}
					} 
					else 
					{
						GUI.DrawTexture (new Rect (Screen.width / 2 - (Screen.height * 0.175f), Screen.height / 2 - (Screen.height * 0.3f)-2f, Screen.height * 0.25f, Screen.height * 0.25f), btnNinjaSkinLocked); 
					}
					
					if (PlayerPrefs.GetInt("PirateSkin") == 1) 
					{
						if (GUI.Button (new Rect (Screen.width / 2 + (Screen.height * 0.15f), Screen.height / 2 - (Screen.height * 0.3f) - 2f, Screen.height * 0.25f, Screen.height * 0.25f), string.Empty, GUIStyle.none)) 
						{
							soundEffects.PlayButtonSfx ();
							skinName = "PirateSkin";
							PlayerPrefs.SetInt("PirateSkinActive", 1);
							PlayerPrefs.SetInt("PirateSkinActiveSecret", ItsASecretToEverybody(1));
							pirateSkinActive = true;
							PlayerPrefs.SetInt("DefaultSkinActive", 0);
							PlayerPrefs.SetInt("DefaultSkinActiveSecret", ItsASecretToEverybody(0));
							defaultSkinActive = false;
							PlayerPrefs.SetInt("NinjaSkinActive", 0);
							PlayerPrefs.SetInt("NinjaSkinActiveSecret", ItsASecretToEverybody(0));
							ninjaSkinActive = false;
						}
						
						GUI.DrawTexture (new Rect (Screen.width / 2 + (Screen.height * 0.15f), Screen.height / 2 - (Screen.height * 0.3f) - 2f, Screen.height * 0.25f, Screen.height * 0.25f), btnPirateSkin); 
						
						if (pirateSkinActive) 
						{
							charWidthPirateSkin = 0.0f;
							
							for (int i = 0; i < activatedCharArray.Length; i++) //for showing the yellow text at the side of the respective unlocked Skin
							{
								Texture tempTexture = FontSpriteManager.instance.GetFontCharacter("NormalFont", activatedCharArray[i]);
								GUI.DrawTexture(new Rect((Screen.width/2 + (Screen.height*0.15f)) + charWidthPirateSkin, (Screen.height / 2) - (Screen.height * 0.3f) - 2f, tempTexture.width, tempTexture.height), tempTexture); 
								charWidthPirateSkin += tempTexture.width;
							}
						}
					} 
					else 
					{
						GUI.DrawTexture (new Rect (Screen.width / 2 + (Screen.height * 0.15f), Screen.height / 2 - (Screen.height * 0.3f)-2f, Screen.height * 0.25f, Screen.height * 0.25f), btnPirateSkinLocked); 
					}
						
					GUI.depth = 1;
						
					// Camera pixel rects start at the bottom-left, so the preview is a square 0.4
					// of the screen height, 75 pixels from the left and 0.15 of the height up;
					// depth 1 draws it over the main camera.
					optionsCamera.pixelRect = new Rect(75f, (Screen.height / 2) - (Screen.height * 0.35f), (Screen.height * 0.4f), (Screen.height * 0.4f));
					optionsCamera.depth = 1f;
						
					Camera.main.depth = 0f;

					// Opens the platform leaderboard through Unity's Social API.
					if (GUI.Button (new Rect (Screen.width / 2 - Screen.width * 0.128f, Screen.height / 2 + (leaderboardBtnTexture.height / 2 + 5), Screen.width * 0.512f, Screen.height * 0.122f), leaderboardBtnTexture, GUIStyle.none)) {

						soundEffects.PlayButtonSfx();
						Social.ShowLeaderboardUI();
					}
				}
			}
			else
			{
				showShopButton = btnShopOpen;

				if (backgroundCanvas.enabled == true) 
				{
					backgroundCanvas.enabled = false;
				}

				if (logoCanvas.enabled == false) 
				{
					logoCanvas.enabled = true;
				}

				// Swaps the depths back so the main camera renders over the preview camera while
				// the menu is closed.
				optionsCamera.depth = 0f;

				Camera.main.depth = 1f;
			}
		
			// Toggle button in the second slot up from the bottom-right corner. Opening turns on
			// the delete button, hides the shop button and shows the banner; closing reverses
			// these, and the shop menu is closed either way.
			if (GUI.Button (new Rect (Screen.width - Screen.height * 0.2f - 10f, Screen.height - (Screen.height * 0.2f) * 2f - 10f, Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, GUIStyle.none)) 
			{
				soundEffects.PlayButtonSfx();
				
				if (!showOptionsMenu) 
				{
					showOptionsMenu = true;

					showDelBtn = true;

					ShopManager.showShopBtn = false;
					ShopManager.showShopMenu = false;
					AdsManager.bannerView.Show ();
				} 
				else 
				{
					showOptionsMenu = false;

					showDelBtn = false;

					ShopManager.showShopBtn = true;
					ShopManager.showShopMenu = false;
					AdsManager.bannerView.Hide ();
				}
			}
			
			// Drawn after the button, with the open or close texture chosen above.
			GUI.DrawTexture (new Rect (Screen.width - Screen.height * 0.2f - 10f, Screen.height - (Screen.height * 0.2f) * 2f - 10f, Screen.height * 0.2f, Screen.height * 0.2f), showShopButton); 
		}
	}
}
