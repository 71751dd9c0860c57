/*
 * Calls GameCenter.ShowLeaderBoard when this object is clicked.
 */
using UnityEngine;

public class Ranking : MonoBehaviour
{
    void OnMouseDown()
    {
        GameCenter.ShowLeaderBoard();
    }
}
