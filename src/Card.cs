/*
 * Draws a playing card from a CardInfo, using sprites looked up by name in a sprite atlas, and
 * flips it face up or down with a DOTween rotation about Y. Create loads the prefab and calls
 * InitView, and Show and Hide start the flip coroutine.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class Card : MonoBehaviour {

    [SerializeField]
    private Image bkgFront;

    [SerializeField]
    private Image bkgBack;

    [SerializeField]
    private Image suitSmall;

    [SerializeField]
    private Image suitNormal;

    [SerializeField]
    private Image suitLarge;

    [SerializeField]
    private Text lblRank;

    private CardInfo info;

    [SerializeField]
    private SpriteAtlas atlas;

	[HideInInspector]
	public bool cardIsShow;

	[SerializeField]
	private int id = -1;

    float timeToFlip = 0.25f;

    public static Card Create(CardInfo cardInfo){
        GameObject go = Instantiate(Resources.Load("Prefabs/Game/Card", typeof(GameObject))) as GameObject;

        Card card = go.GetComponent<Card>();

        card.InitView(cardInfo);

        return card;
    }

    public void Show(){
        StartCoroutine(_flipCard(true));
    }

    public void Hide(){
        StartCoroutine(_flipCard(false));
    }

    IEnumerator _flipCard(bool isShow){

        // Asking for the side already shown does nothing. cardIsShow is set as soon as the tween
        // starts, so a repeat call in the middle of a flip is also ignored.
        if(cardIsShow == isShow){
            yield break;
        }

        if(isShow){
            transform.rotation = Quaternion.Euler(new Vector3 (0,180,transform.rotation.eulerAngles.z));
            bkgBack.gameObject.SetActive(true);
        } else {
            transform.rotation = Quaternion.Euler(new Vector3 (0, 0 ,transform.rotation.eulerAngles.z));
            bkgBack.gameObject.SetActive(false);
        }

        // Waits one frame after setting the start pose before the tween begins.
        yield return 0;

        transform.DORotate (transform.rotation.eulerAngles + new Vector3(0,-180,0), timeToFlip)
                .SetEase(Ease.Linear);

        cardIsShow = isShow;

        // Halfway through the flip the card is edge-on, so switching the back's visibility at that
        // moment hides the change of face.
        yield return new WaitForSeconds(timeToFlip/2);

        bkgBack.gameObject.SetActive(!isShow);
    }

    public void InitView(CardInfo info){
        this.info = info;

        suitSmall.sprite = atlas.GetSprite(info.Suit.ToString());
        suitSmall.SetNativeSize();

        suitNormal.sprite = atlas.GetSprite(info.Suit.ToString());
        suitNormal.SetNativeSize();

        // Rank 1 shows as "a", 10 as "=" and other ranks as digits; ranks over 10 are turned into
        // J, Q or K below.
        string strRank = info.Rank == 1 ? "a" : (info.Rank==10?"=" : info.Rank.ToString());
        string suit = info.Suit.ToString();
        Vector3 topLeftSuitPos = new Vector3(-85, 93);

        // Face cards use a combined sprite named rank_suit placed higher. For example, rank 12 of
        // Hearts gives "Q_Hearts" at y 115 with a red label.
        if(info.Rank > 10) {
            switch(info.Rank) {
                case 11: strRank = "J";break;
                case 12: strRank = "Q";break;
                case 13: strRank = "K";break;
            }
            suit = string.Format ("{0}_{1}", strRank, info.Suit.ToString());
            topLeftSuitPos = new Vector3(-85,115);
        }
        suitLarge.sprite = atlas.GetSprite(suit);

        suitLarge.rectTransform.anchoredPosition = topLeftSuitPos;
        suitLarge.SetNativeSize();
        lblRank.text = strRank ;
        lblRank.color = info.Suit == CardInfo.Type.Diamonds || info.Suit == CardInfo.Type.Hearts ? Color.red : Color.black ;
    }
}
