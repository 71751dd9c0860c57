/*
 * On click, builds a feed-dialog address from the public fields and opens it with
 * Application.OpenURL, with the best score saved in PlayerPrefs placed in the caption.
 */
using UnityEngine;

public class ShareScoreOnFacebook : MonoBehaviour
{
    public string AppID = "YOUR_FACEBOOK_APP_ID";
    public string Link = "https://play.google.com/store/apps/details?id=com.example.freewayrunfree";
    public string Picture = "http://imageshack.us/scaled/landing/843/gh4o.png";
    public string Name = "My New Score";
    public string Caption = "I just got +99 score friends! Can you beat it?";
    public string Description = "Enjoy fun, free games! Challenge yourself or share with friends. Fun and easy-to-use game.";
    private int lastScore;

    void Start()
    {
        // Read once at start, so a best score set later in the same scene is not shown.
        lastScore = PlayerPrefs.GetInt("BestScore");
    }

    void OnMouseDown()
    {
        ShareScoreOnFB();
    }

    void ShareScoreOnFB()
    {
        Caption = Caption.Replace("+99", lastScore.ToString());
        Application.OpenURL("https://www.facebook.com/dialog/feed?app_id=" + AppID + "&link=" + Link + "&picture=" + Picture + "&name=" + ReplaceSpace(Name) + "&caption=" + ReplaceSpace(Caption) + "&description=" + ReplaceSpace(Description) + "&redirect_uri=https://facebook.com/");
    }

    /// <summary>
    /// Encodes only spaces, as %20; all other characters pass through unchanged.
    /// </summary>
    string ReplaceSpace(string val)
    {
        return val.Replace(" ", "%20");
    }

}
