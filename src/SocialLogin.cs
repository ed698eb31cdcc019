using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Signs the player in and loads the leaderboard when the scene starts: one "name score" line and
/// one avatar per entry for LeaderBoardManager, and the same entries as the scores to beat for
/// FriendScoreDisplay, whose Start runs after this.
/// </summary>
public class SocialLogin : MonoBehaviour
{
    public static string leaderboardID = "LEADERBOARD_ID";
    public static string[] leaderboardScores = new string[0];
    public static bool loadScoresDone;
    public static Texture2D[] userAvatars;

    public Texture2D psLogo;

    void Awake()
    {
        loadScoresDone = false;
        FriendScoreDisplay.friendScoresList.Clear();

        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                Social.LoadScores(leaderboardID, (IScore[] scores) => {
                    leaderboardScores = new string[scores.Length];
                    userAvatars = new Texture2D[scores.Length];
                    for (int i = 0; i < scores.Length; i++)
                    {
                        string username = scores[i].userID == Social.localUser.id ? Social.localUser.userName : scores[i].userID;
                        leaderboardScores[i] = username + " " + scores[i].value;
                        userAvatars[i] = scores[i].userID == Social.localUser.id && Social.localUser.image != null ? Social.localUser.image : psLogo;
                        FriendScoreDisplay.friendScoresList.Add(new FriendScoreDisplay.FriendScores { friendUsername = username, friendScore = (int)scores[i].value, friendAvatar = userAvatars[i] });
                    }
                    loadScoresDone = true;
                });
            }
        });
    }
}
