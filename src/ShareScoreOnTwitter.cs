using UnityEngine;

public class ShareScoreOnTwitter : MonoBehaviour
{
    public string link = "https://play.google.com/store/apps/details?id=com.example.freewayrunfree";
    public string tweet = "I just got +99 score friends! Can you beat it?";
    private const string Address = "http://twitter.com/intent/tweet";
    private int lastScore;

    void Start()
    {
        lastScore = PlayerPrefs.GetInt("BestScore");
    }

    void OnMouseDown()
    {
        // The replacement is stored back in tweet, so later clicks find no "+99" and repeat the
        // first score.
        tweet = tweet.Replace("+99", lastScore.ToString());
        // Sends an empty related value and the "pt" language.
        ShareScoreOnTweet(tweet, link, string.Empty, "pt");
    }

    public static void ShareScoreOnTweet(string text, string url, string related, string lang = "en")
    {
        Application.OpenURL(Address +
                   "?text=" + WWW.EscapeURL(text)
                   + "&url=" + WWW.EscapeURL(url)
                   + "&related=" + WWW.EscapeURL(related)
                   + "&lang=" + WWW.EscapeURL(lang));
    }
}
