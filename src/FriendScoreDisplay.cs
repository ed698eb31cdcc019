/*
 * Shows how far the player is from the next friend score. At Start, the player's stored high score
 * is added to the static friend score list, and one marker is spawned per entry at a depth
 * proportional to its score. Each OnGUI pass finds the lowest remaining score. It draws that
 * entry's avatar, its name, and the metres still left, right-aligned near the top-right corner,
 * using per-character textures from FontSpriteManager. Once GameManager.gameScore reaches that
 * score, the entry is dropped so the next one takes over.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class FriendScoreDisplay : MonoBehaviour
{
    /// <summary>
    /// Prefab spawned once per entry; it needs a FriendMarkerHeight component whose
    /// markerImageObject has a Renderer.
    /// </summary>
    public GameObject friendScoreMarker;
    int minimalScore;
    int friendClosestScore;
    int friendGameScore;
    int lowestFriendIndex;
    public GUIStyle tempStyle;
    public float charX;

    /// <summary>
    /// When false, the next OnGUI pass re-measures the name's average glyph width before drawing.
    /// </summary>
    bool checkFriendUsernameLengthOnce;
    bool checkFriendScoreLengthOnce;
    float totalLetterWidth;
    /// <summary>
    /// Starting per-character width, used only until the first measurement replaces it.
    /// </summary>
    float totalLetterWidthAverage=32;
    float totalScoreWidth;
    float totalScoreWidthAverage=32;
    int currentFriendIndexNumber;

    [System.Serializable]
    public class FriendScores
    {
        public string friendUsername;
        public int friendScore;
        public Texture2D friendAvatar;
    }

    /// <summary>
    /// Static, so every instance shares these lists, along with any entries added to them before
    /// Start runs.
    /// </summary>
    public static List<FriendScores> friendScoresList = new List<FriendScores>();
    public static List<GameObject> friendScoreMarkersList = new List<GameObject>();

    void Start ()
	{
        // PlayerPrefs.GetInt returns 0 when no "highScore" key is stored, so this entry then sits
        // at score 0.
        friendScoresList.Add(new FriendScores { friendUsername = "Your Offline Score", friendScore = PlayerPrefs.GetInt("highScore"), friendAvatar = Camera.main.GetComponent<SocialLogin>().psLogo });
        friendScoresList.OrderBy(x => x.friendScore);

        foreach (FriendScores friend in friendScoresList)
        {
            Vector3 whereToSpawn = new Vector3(7.75f, 5, friend.friendScore);
            // Depth is ten units per score point, so a score of 12 gives z = 120.
            whereToSpawn.z = whereToSpawn.z * 10;
            GameObject marker = (GameObject)Instantiate(friendScoreMarker, whereToSpawn, Quaternion.identity);
            if (friend.friendAvatar != null)
            {
                marker.GetComponent<FriendMarkerHeight>().markerImageObject.GetComponent<Renderer>().material.mainTexture=friend.friendAvatar;
            }
            else
            {
                marker.GetComponent<FriendMarkerHeight>().markerImageObject.GetComponent<Renderer>().material.mainTexture = Camera.main.GetComponent<SocialLogin>().psLogo;
            }
            marker.transform.eulerAngles = new Vector3(3f, 20f, 20f);
            friendScoreMarkersList.Add(marker);
        }
	}
	
    void OnGUI()
    {
        float spacer = 5f;
        if (friendScoresList.Count != 0)
        {
            friendScoresList.OrderBy(x => x.friendScore);
            minimalScore = friendScoresList[0].friendScore;
            // Because the test is <=, ties go to the later index; scores [50, 30, 30] select index
            // 2 with minimalScore 30.
            for (int i = 0; i < friendScoresList.Count; i++)
            {
                if (friendScoresList[i].friendScore <= minimalScore)
                {
                    minimalScore = friendScoresList[i].friendScore;
                    lowestFriendIndex = i;
                }
                friendClosestScore = minimalScore;
            }
            // A closest score of 30 with gameScore 12 gives 18, drawn as "18m left".
            friendGameScore = friendClosestScore - GameManager.gameScore;
            // On a 1000-pixel-wide screen, x is 1000 - 10 - 65 - 10 = 915, giving a 70 by 70
            // avatar.
            GUI.DrawTexture(new Rect(Screen.width - Screen.width * 0.01f - 130f / 2 - 10, spacer, 70f, 70), friendScoresList[lowestFriendIndex].friendAvatar != null ? friendScoresList[lowestFriendIndex].friendAvatar : Camera.main.GetComponent<SocialLogin>().psLogo);
            string stringUsername = friendScoresList[lowestFriendIndex].friendUsername;
            char[] charUsername = stringUsername.ToCharArray();
            // Glyphs are drawn at 0.75 scale; two glyphs 40 and 32 wide give 30 + 24 = 54, an
            // average of 27, so the name starts at Screen.width - 54 - 10.
            if (checkFriendUsernameLengthOnce == false)
            {
                currentFriendIndexNumber = lowestFriendIndex;
                for (int i = 0; i < charUsername.Length; i++)
                {
                    Texture tex3 = FontSpriteManager.instance.GetFontCharacter("NormalFont", charUsername[i]);
                    totalLetterWidth += (tex3.width*0.75f);
                }
                totalLetterWidthAverage = totalLetterWidth / charUsername.Length;
                checkFriendUsernameLengthOnce = true;
            }

            charX = Screen.width - totalLetterWidthAverage * charUsername.Length - 10f;
            for (int i = 0; i < charUsername.Length; i++)
            {
                Texture tex = FontSpriteManager.instance.GetFontCharacter("NormalFont", charUsername[i]);
                GUI.DrawTexture(new Rect(charX, spacer + 70, tex.width*0.75f, tex.height*0.75f), tex);
                charX += tex.width*0.75f;
                // When the lowest entry has changed, the width is cleared so the new name is
                // measured on the next pass.
                if (lowestFriendIndex != currentFriendIndexNumber)
                {
                    totalLetterWidth = 0;
                    currentFriendIndexNumber = lowestFriendIndex;
                    checkFriendUsernameLengthOnce = false;
                }
            }

            string stringFriendScore = friendGameScore.ToString() + "m left";
            char[] charFriendScore = stringFriendScore.ToCharArray();
            if (checkFriendScoreLengthOnce == false)
            {
                for (int i = 0; i < charFriendScore.Length; i++)
                {
                    Texture tex2 = FontSpriteManager.instance.GetFontCharacter("NormalFont", charFriendScore[i]);
                    totalScoreWidth += tex2.width*0.75f;
                }
                totalScoreWidthAverage = totalScoreWidth / charFriendScore.Length;
                checkFriendScoreLengthOnce = true;
            }

            charX = Screen.width - totalScoreWidthAverage * charFriendScore.Length - 10f;
            for (int i = 0; i < charFriendScore.Length; i++)
            {
                Texture tex2 = FontSpriteManager.instance.GetFontCharacter("NormalFont", charFriendScore[i]);
                GUI.DrawTexture(new Rect(charX, spacer + 92, tex2.width*0.75f, tex2.height*0.75f), tex2);
                charX += tex2.width*0.75f;
                // The width is reset after the last character, so this text is re-measured every
                // frame as the remaining distance changes.
                if (i == charFriendScore.Length - 1)
                {
                    totalScoreWidth = 0;
                    checkFriendScoreLengthOnce = false;
                }
            }

            // Once the score is reached, that entry is removed so the next lowest score and name
            // are shown and measured on the following frame; with none left, nothing is drawn.
            if (GameManager.gameScore >= friendClosestScore)
            {
                // Only the score entry is removed; its spawned marker stays in
                // friendScoreMarkersList.
                friendScoresList.Remove(friendScoresList[lowestFriendIndex]);
                totalLetterWidth = 0;
                checkFriendUsernameLengthOnce = false;
                friendScoresList.OrderBy(x => x.friendScore);
            }
        }
    }
}
