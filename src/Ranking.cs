using UnityEngine;

public class Ranking : MonoBehaviour
{
    void OnMouseDown()
    {
        Social.ShowLeaderboardUI();
    }
}
