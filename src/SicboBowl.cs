/*
 * Moves a dice board between a parked pose and a shown pose at dicePos and scale 1. Clear parks
 * it. Shake and Open both grow it, play their effect, then return it to placePos and placeScale.
 * Open also sets the dice faces, lifts the lid and calls the given finishAction at the very end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

public class SicboBowl : MonoBehaviour
{
    public GameObject bowl;
    public Dice[] dices;

    public Vector2 placePos, dicePos, placeScale, bowlPlacePos;

    public System.Action finishAction;
    // Start is called before the first frame update
    public void Start()
    {
        Clear();
    }

    /// <summary>
    /// Puts the lid back over the dice and the board in its parked scale and place, so each
    /// animation starts from the same pose.
    /// </summary>
    public void Clear()
    {
        bowl.SetActive(true);
        bowl.transform.localPosition = bowlPlacePos;
        this.gameObject.transform.localScale = placeScale;
        this.gameObject.transform.localPosition = placePos;

    }

    public void Shake(float timeShakeSecond, float delaySecond)
    {
        StartCoroutine(DelayAndShake(timeShakeSecond, delaySecond));
    }

    IEnumerator DelayAndShake(float timeShakeSecond, float delaySecond)
    {
 

        // A shake shorter than 1 s is skipped entirely. Otherwise the board shakes for
        // timeShakeSecond - 1 after its 0.5 s approach, so 5 s gives a 4 s shake.
        if (timeShakeSecond < 1)
            yield break;
        yield return new WaitForSeconds(delaySecond);
        Clear();
        this.gameObject.transform.DOScale(1, 0.5f);
        
        this.gameObject.transform.DOLocalMove(dicePos, 0.5f).OnComplete(() =>
        {
            SingletonPrefab<SoundManager>.Instance.PlaySound(SoundManager.Sound.DICE_SHAKE);
            this.gameObject.transform.DOShakePosition(timeShakeSecond- 1, 50, 200, 180, false, true).OnComplete(
                () =>
                {
                    this.gameObject.transform.DOLocalMove(placePos, 0.5f);
                    this.gameObject.transform.DOScale(placeScale.x, 0.5f);
                }
            );
        });
    }

    public void SetDices(int[] res)
    {
        for (int i = 0; i < dices.Length; i++)
        {
            // Results are 1-based and the dice take 0-based faces, so a 6 becomes 5; res needs at
            // least dices.Length entries.
            dices[i].SetDice(res[i] - 1);
        }
    }

    public void Open(int[] res, System.Action finishAction)
    {
        this.finishAction = finishAction;
        Clear();
        SetDices(res);
        this.gameObject.transform.DOScale(1, 0.5f);
        this.gameObject.transform.DOLocalMove(dicePos, 0.5f).OnComplete(() =>
        {
            SingletonPrefab<SoundManager>.Instance.PlaySound(SoundManager.Sound.DICE_OPEN);
            // The bowl lifts 1000 units above its rest place to uncover the dice, and finishAction
            // fires only once the whole board is back in its parked place.
            this.bowl.transform.DOLocalMove(bowlPlacePos + new Vector2(0, 1000), 2).OnComplete(
                () =>
                {
                    this.gameObject.transform.DOLocalMove(placePos, 0.5f);
                    this.gameObject.transform.DOScale(placeScale.x, 0.5f).OnComplete(() => { this.finishAction?.Invoke(); });
                }
            );
        });
    }
}
