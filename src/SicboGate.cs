/*
 * Holds one betting gate's type, chip container and balance label; the label's parent is shown
 * only for a positive amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class SicboGate : MonoBehaviour
{
    public GameObject highLight;
    public SicboConfig.Gate GateType;
    public RectTransform CashBetContainer;
    public Text lblCoinBalance;

    public void ShowBalance(long money)
    {
        lblCoinBalance.transform.parent.gameObject.SetActive(money > 0);
        lblCoinBalance.text = AppUtils.withSuffix(money);
    }

    public void SetHighLight(bool highLight)
    {
        this.highLight.SetActive(highLight);
    }
}
