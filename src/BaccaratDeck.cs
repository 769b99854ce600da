/*
 * Holds one hand's card grid and score label; ShowScore writes the number as text, and ShowCard
 * does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaccaratDeck : MonoBehaviour
{
    public GridLayoutGroup cardContainer;
    public Text lblScore;

    public void ShowScore(int score)
    {
        lblScore.text = score.ToString();
    }

    public void ShowCard()
    {
    }
}
