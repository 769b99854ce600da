/*
 * Draws one past result as dice sprites plus a big or small marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class SicboStatisticItem : MonoBehaviour
{
    public Image[] dices;
    public Sprite[] diceSprites;
    public GameObject textS;
    public GameObject textB;

    public void FillData(SicboResInfo sicboResInfo)
    {
        for (int j = 0; j < dices.Length; j++)
        {
            // Faces start at 1, so a roll of 1 picks diceSprites[0].
            dices[j].sprite = diceSprites[sicboResInfo.res[j] - 1];
        }

        textS.SetActive(!sicboResInfo.isBig());
        textB.SetActive(sicboResInfo.isBig());
    }
}
