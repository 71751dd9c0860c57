/*
 * Keeps the run's score in static scorePoint, shows it in this object's GUIText and mirrors it
 * into PlayerPrefs. Awake moves the text horizontally for a list of exact screen sizes, and Start
 * then resets the score to 0. AddPoint adds points, submits and stores a new best score, then
 * UpdatePlayerPrefs copies the settings of the highest phase reached into the Current keys. The
 * remaining methods report achievements or scores through Social only for an authenticated user,
 * saving a result message in PlayerPrefs.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
    public GUIText textInformation;
    public bool showTextAchievement;
    public bool showTextScore;
    private float width;
    private float height;
    /// <summary>
    /// Static, so every Score instance shares it and it keeps its value across scene loads until
    /// Start zeroes it.
    /// </summary>
    public static int scorePoint;


    // Use this for initialization
    void Start()
    {
        scorePoint = 0;
        PlayerPrefs.SetInt("Score", scorePoint);
        guiText.text = scorePoint.ToString();
    }

    /// <summary>
    /// Each test needs an exact pixel size, and screens not listed keep the x set in the scene; y
    /// and z never change. GUIText positions are viewport fractions, so 0.9 sits near the right
    /// edge, and 480x320 uses 0.86.
    /// </summary>
    void Awake()
    {
        width = Screen.width;
        height = Screen.height;

        Vector3 scorePosition = transform.position;
        if (width == 1579 && height == 987)
            scorePosition.x = 0.9f;
        if (width == 1446 && height == 964)
            scorePosition.x = 0.9f;
        if (width == 1280 && height == 800)
            scorePosition.x = 0.9f;
        if (width == 1024 && height == 600)
            scorePosition.x = 0.9f;	
        if (width == 854 && height == 480)
            scorePosition.x = 0.9f;	
        if (width == 800 && height == 480)
            scorePosition.x = 0.9f;	
        if (width == 480 && height == 320)
            scorePosition.x = 0.86f;
        //testes em devices
        if (width == 1285 && height == 964)
            scorePosition.x = 0.9f;
        if (width == 1316 && height == 987)
            scorePosition.x = 0.9f;
        if (width == 960 && height == 640)
            scorePosition.x = 0.9f;
        if (width == 1024 && height == 768)
            scorePosition.x = 0.9f;
        if (width == 1519 && height == 854)
            scorePosition.x = 0.9f;

        transform.position = scorePosition;
    }

    // Add points to score
    public int AddPoint(int point)
    {
        // Returns the new total. With total 10 and best 10, AddPoint(1) makes 11, which beats 10,
        // so 11 is submitted and stored as BestScore.
        scorePoint += point;

        //Save score in PlayerPrefs Best Score
        PlayerPrefs.SetInt("Score", scorePoint);

        int currentScore = PlayerPrefs.GetInt("Score");
        int bestScore = PlayerPrefs.GetInt("BestScore");
        if (currentScore > bestScore)
        {
            SubmitScore("YOUR_LEADERBOARD_ID", currentScore);
            PlayerPrefs.SetInt("BestScore", currentScore);
        }

        guiText.text = scorePoint.ToString();

        // The phase settings are refreshed on every point change.
        UpdatePlayerPrefs();
        return scorePoint;
    }

    /// <summary>
    /// Thresholds are checked in order with no else, so the last one met wins. With PointsPhase03
    /// at 20 and PointsPhase04 at 30, a score of 25 sets phase "3" and copies its start, delay and
    /// speed into the Current keys. A missing key reads as 0, so any score meets it.
    /// </summary>
    private void UpdatePlayerPrefs()
    {
        if (scorePoint >= PlayerPrefs.GetInt("PointsPhase01"))
        {
            PlayerPrefs.SetString("CurrentPhase", "1");
            PlayerPrefs.SetInt("CurrentPointsPhase", PlayerPrefs.GetInt("PointsPhase01"));
            PlayerPrefs.SetFloat("CurrentStartPhase", PlayerPrefs.GetFloat("StartPhase01"));
            PlayerPrefs.SetFloat("CurrentDelayPhase", PlayerPrefs.GetFloat("DelayPhase01"));
            PlayerPrefs.SetFloat("CurrentSpeedPhase", PlayerPrefs.GetFloat("SpeedPhase01"));
        }
        if (scorePoint >= PlayerPrefs.GetInt("PointsPhase02"))
        {
            PlayerPrefs.SetString("CurrentPhase", "2");
            PlayerPrefs.SetInt("CurrentPointsPhase", PlayerPrefs.GetInt("PointsPhase02"));
            PlayerPrefs.SetFloat("CurrentStartPhase", PlayerPrefs.GetFloat("StartPhase02"));
            PlayerPrefs.SetFloat("CurrentDelayPhase", PlayerPrefs.GetFloat("DelayPhase02"));
            PlayerPrefs.SetFloat("CurrentSpeedPhase", PlayerPrefs.GetFloat("SpeedPhase02"));
        }
        if (scorePoint >= PlayerPrefs.GetInt("PointsPhase03"))
        {
            PlayerPrefs.SetString("CurrentPhase", "3");
            PlayerPrefs.SetInt("CurrentPointsPhase", PlayerPrefs.GetInt("PointsPhase03"));
            PlayerPrefs.SetFloat("CurrentStartPhase", PlayerPrefs.GetFloat("StartPhase03"));
            PlayerPrefs.SetFloat("CurrentDelayPhase", PlayerPrefs.GetFloat("DelayPhase03"));
            PlayerPrefs.SetFloat("CurrentSpeedPhase", PlayerPrefs.GetFloat("SpeedPhase03"));
        }
        if (scorePoint >= PlayerPrefs.GetInt("PointsPhase04"))
        {
            PlayerPrefs.SetString("CurrentPhase", "4");
            PlayerPrefs.SetInt("CurrentPointsPhase", PlayerPrefs.GetInt("PointsPhase04"));
            PlayerPrefs.SetFloat("CurrentStartPhase", PlayerPrefs.GetFloat("StartPhase04"));
            PlayerPrefs.SetFloat("CurrentDelayPhase", PlayerPrefs.GetFloat("DelayPhase04"));
            PlayerPrefs.SetFloat("CurrentSpeedPhase", PlayerPrefs.GetFloat("SpeedPhase04"));
        }
        if (scorePoint >= PlayerPrefs.GetInt("PointsPhase05"))
        {
            PlayerPrefs.SetString("CurrentPhase", "5");
            PlayerPrefs.SetInt("CurrentPointsPhase", PlayerPrefs.GetInt("PointsPhase05"));
            PlayerPrefs.SetFloat("CurrentStartPhase", PlayerPrefs.GetFloat("StartPhase05"));
            PlayerPrefs.SetFloat("CurrentDelayPhase", PlayerPrefs.GetFloat("DelayPhase05"));
            PlayerPrefs.SetFloat("CurrentSpeedPhase", PlayerPrefs.GetFloat("SpeedPhase05"));
        }
        if (scorePoint >= PlayerPrefs.GetInt("PointsPhase06"))
        {
            PlayerPrefs.SetString("CurrentPhase", "6");
            PlayerPrefs.SetInt("CurrentPointsPhase", PlayerPrefs.GetInt("PointsPhase06"));
            PlayerPrefs.SetFloat("CurrentStartPhase", PlayerPrefs.GetFloat("StartPhase06"));
            PlayerPrefs.SetFloat("CurrentDelayPhase", PlayerPrefs.GetFloat("DelayPhase06"));
            PlayerPrefs.SetFloat("CurrentSpeedPhase", PlayerPrefs.GetFloat("SpeedPhase06"));
        }
        if (scorePoint >= PlayerPrefs.GetInt("PointsPhase07"))
        {
            PlayerPrefs.SetString("CurrentPhase", "7");
            PlayerPrefs.SetInt("CurrentPointsPhase", PlayerPrefs.GetInt("PointsPhase07"));
            PlayerPrefs.SetFloat("CurrentStartPhase", PlayerPrefs.GetFloat("StartPhase07"));
            PlayerPrefs.SetFloat("CurrentDelayPhase", PlayerPrefs.GetFloat("DelayPhase07"));
            PlayerPrefs.SetFloat("CurrentSpeedPhase", PlayerPrefs.GetFloat("SpeedPhase07"));
        }
        if (scorePoint >= PlayerPrefs.GetInt("PointsPhase08"))
        {
            PlayerPrefs.SetString("CurrentPhase", "8");
            PlayerPrefs.SetInt("CurrentPointsPhase", PlayerPrefs.GetInt("PointsPhase08"));
            PlayerPrefs.SetFloat("CurrentStartPhase", PlayerPrefs.GetFloat("StartPhase08"));
            PlayerPrefs.SetFloat("CurrentDelayPhase", PlayerPrefs.GetFloat("DelayPhase08"));
            PlayerPrefs.SetFloat("CurrentSpeedPhase", PlayerPrefs.GetFloat("SpeedPhase08"));
        }
        if (scorePoint >= PlayerPrefs.GetInt("PointsPhase09"))
        {
            PlayerPrefs.SetString("CurrentPhase", "9");
            PlayerPrefs.SetInt("CurrentPointsPhase", PlayerPrefs.GetInt("PointsPhase09"));
            PlayerPrefs.SetFloat("CurrentStartPhase", PlayerPrefs.GetFloat("StartPhase09"));
            PlayerPrefs.SetFloat("CurrentDelayPhase", PlayerPrefs.GetFloat("DelayPhase09"));
            PlayerPrefs.SetFloat("CurrentSpeedPhase", PlayerPrefs.GetFloat("SpeedPhase09"));
        }
        if (scorePoint >= PlayerPrefs.GetInt("PointsPhase10"))
        {
            PlayerPrefs.SetString("CurrentPhase", "10");
            PlayerPrefs.SetInt("CurrentPointsPhase", PlayerPrefs.GetInt("PointsPhase10"));
            PlayerPrefs.SetFloat("CurrentStartPhase", PlayerPrefs.GetFloat("StartPhase10"));
            PlayerPrefs.SetFloat("CurrentDelayPhase", PlayerPrefs.GetFloat("DelayPhase10"));
            PlayerPrefs.SetFloat("CurrentSpeedPhase", PlayerPrefs.GetFloat("SpeedPhase10"));
        }
        // Runs after the phase 10 test and overrides it. All eleven thresholds rise by 501, so a
        // loop value of 500 becomes 1001, and play returns to phase 3 settings. CurrentPointsPhase
        // is read after the shift, so it holds the raised phase 3 value. The raised values stay
        // stored in PlayerPrefs.
        if (scorePoint >= PlayerPrefs.GetInt("PointsPhaseLoop"))
        {
            PlayerPrefs.SetString("CurrentPhase", "3");
            PlayerPrefs.SetInt("PointsPhase01", PlayerPrefs.GetInt("PointsPhase01") + 501);
            PlayerPrefs.SetInt("PointsPhase02", PlayerPrefs.GetInt("PointsPhase02") + 501);
            PlayerPrefs.SetInt("PointsPhase03", PlayerPrefs.GetInt("PointsPhase03") + 501);
            PlayerPrefs.SetInt("PointsPhase04", PlayerPrefs.GetInt("PointsPhase04") + 501);
            PlayerPrefs.SetInt("PointsPhase05", PlayerPrefs.GetInt("PointsPhase05") + 501);
            PlayerPrefs.SetInt("PointsPhase06", PlayerPrefs.GetInt("PointsPhase06") + 501);
            PlayerPrefs.SetInt("PointsPhase07", PlayerPrefs.GetInt("PointsPhase07") + 501);
            PlayerPrefs.SetInt("PointsPhase08", PlayerPrefs.GetInt("PointsPhase08") + 501);
            PlayerPrefs.SetInt("PointsPhase09", PlayerPrefs.GetInt("PointsPhase09") + 501);
            PlayerPrefs.SetInt("PointsPhase10", PlayerPrefs.GetInt("PointsPhase10") + 501);
            PlayerPrefs.SetInt("PointsPhaseLoop", PlayerPrefs.GetInt("PointsPhaseLoop") + 501);
            PlayerPrefs.SetInt("CurrentPointsPhase", PlayerPrefs.GetInt("PointsPhase03"));
            PlayerPrefs.SetFloat("CurrentStartPhase", PlayerPrefs.GetFloat("StartPhase03"));
            PlayerPrefs.SetFloat("CurrentDelayPhase", PlayerPrefs.GetFloat("DelayPhase03"));
            PlayerPrefs.SetFloat("CurrentSpeedPhase", PlayerPrefs.GetFloat("SpeedPhase03"));
        }
    }

    /// <summary>
    /// Reports achievement progress only for an authenticated local user. The callback stores a
    /// success or failure message under the Achievement key; otherwise nothing is written.
    /// </summary>
    public void Achievement(string id, float progress)
    {
        string message;
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(id, progress, success =>
            {
                message = success ? "Achievement " + id + " reported successfully" : "Failed to report achievement " + id;
                PlayerPrefs.SetString("Achievement", message);
            });
        }
    }

    /// <summary>
    /// Increments an achievement by point steps. The cast requires Social.Active to be a
    /// PlayGamesPlatform and throws otherwise.
    /// </summary>
    public static void AddAchievement(string id, int point)
    {
        string message;
        if (Social.localUser.authenticated)
        {
            ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement(id, point, success =>
            {
                message = success ? "Achievement " + id + " reported successfully" : "Failed to report achievement " + id;
                PlayerPrefs.SetString("Achievement", message);
            });
        }
    }

    /// <summary>
    /// Posts score to leaderboard id when the user is authenticated, and the callback stores the
    /// result text under the SubmitScore key.
    /// </summary>
    public void SubmitScore(string id, long score)
    {
        string message;
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, id, success =>
            {
                message = success ? "Posted " + score + " on leaderboard " + id : "Failed to post score on leaderboard " + id;
                PlayerPrefs.SetString("SubmitScore", message);
            });
        }
    }

}
