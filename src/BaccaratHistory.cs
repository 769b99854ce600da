/*
 * Shows one baccarat result cell. Create instantiates the GateHistory prefab under a parent, and
 * InitView tints it by whether the result is player, tie or banker and turns the PP and BP badges
 * on or off from the result's suffix. UpdateScore then keeps a running count from 0 to 99 on the
 * label.
 */
using UnityEngine;
using UnityEngine.UI;


public class BaccaratHistory : MonoBehaviour
{
    public Image bkgInside;
    public Text lblScore;
    public GameObject ppScore;
    public GameObject bpScore;

    [SerializeField]
    public BaccaratConfig.Gate gate;

    /// <summary>
    /// Set once by InitView; ShowColor and ActivePPBP both read it, so it must be assigned before
    /// either runs.
    /// </summary>
    BaccaratConfig.ResType resType;

    public int number;

    public static BaccaratHistory Create(GameObject parent, BaccaratConfig.ResType type){
        GameObject go = Instantiate(Resources.Load("Prefabs/Game/Baccarat/GateHistory", typeof(GameObject))) as GameObject;

        BaccaratHistory history = go.GetComponent<BaccaratHistory>();
        history.transform.SetParent(parent.transform);
        // SetParent keeps world scale by default, which can leave an odd local scale; resetting it
        // makes the cell follow the parent's layout.
        history.transform.localScale = Vector3.one;

        history.InitView(type);

        return history;
    }

    /// <summary>
    /// Only positive counts add, but zero or negative still refresh the label. Past 99 the count
    /// wraps to 0: 98 plus 3 gives 101, which is shown as 0.
    /// </summary>
    public void UpdateScore(int count)
    {
        if(count > 0)
            number += count;

        if(number > 99)
            number = 0;

        lblScore.text = number.ToString();
    }

    void InitView(BaccaratConfig.ResType type){
        resType = type;

        ShowColor();
        ActivePPBP();
    }

    void ShowColor()
    {
        // The outer Image and bkgInside get the same tint; a type not listed below leaves both
        // white.
        Color32 colorGate = Color.white;
        switch(resType)
        {
            case BaccaratConfig.ResType.PLAYER_PP:
            case BaccaratConfig.ResType.PLAYER_PP_BP:
            case BaccaratConfig.ResType.PLAYER:
            case BaccaratConfig.ResType.PLAYER_BP:
                colorGate = new Color32(90, 102, 207, 255);
            break;
            case BaccaratConfig.ResType.TIE_PP:
            case BaccaratConfig.ResType.TIE_PP_BP:
            case BaccaratConfig.ResType.TIE:
            case BaccaratConfig.ResType.TIE_BP:
                colorGate = new Color32(234, 92, 185, 255);
            break;
            case BaccaratConfig.ResType.BANKER_PP:
            case BaccaratConfig.ResType.BANKER_PP_BP:
            case BaccaratConfig.ResType.BANKER:
            case BaccaratConfig.ResType.BANKER_BP:
                colorGate = new Color32(47, 153, 0, 255);
            break;
        }

        GetComponent<Image>().color = colorGate;
        bkgInside.color = colorGate;
    }

    void ActivePPBP(){
        // Types with neither PP nor BP in their name, and any unlisted type, hide both badges.
        bool isPP = false, isBP = false;
        switch (resType)
        {
            case BaccaratConfig.ResType.PLAYER_PP:
            case BaccaratConfig.ResType.TIE_PP:
            case BaccaratConfig.ResType.BANKER_PP:
                isPP = true;
                break;
            case BaccaratConfig.ResType.PLAYER_PP_BP:
            case BaccaratConfig.ResType.TIE_PP_BP:
            case BaccaratConfig.ResType.BANKER_PP_BP:
                isPP = true;
                isBP = true;
                break;
            case BaccaratConfig.ResType.PLAYER:
            case BaccaratConfig.ResType.TIE:
            case BaccaratConfig.ResType.BANKER:
                isPP = false;
                isBP = false;
                break;
            case BaccaratConfig.ResType.PLAYER_BP:
            case BaccaratConfig.ResType.TIE_BP:
            case BaccaratConfig.ResType.BANKER_BP:
                isBP = true;
                break;
        }
        ppScore.SetActive(isPP);
        bpScore.SetActive(isBP);
    }
}
