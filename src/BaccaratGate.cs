/*
 * The betting area for one gate type: it keeps the chip container and shows the gate's coin total
 * only while it is above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaccaratGate : MonoBehaviour
{
    public BaccaratConfig.Gate GateType;
    public RectTransform CashBetContainer;
    public Text lblCoinBalance;

    public void ShowBalance(long money)
    {
        lblCoinBalance.transform.parent.gameObject.SetActive(money > 0);
        lblCoinBalance.text = money.withSuffix();
    }
}
