/*
 * Displays an integer score in a text label by activating this object, and hides it by
 * deactivating it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaccaratScore : MonoBehaviour
{
    public Text lblScore;

    public void ShowScore(int score)
    {
        this.gameObject.SetActive(true);
        lblScore.text = score.ToString();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
