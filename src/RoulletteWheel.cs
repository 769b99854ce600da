/*
 * Spins its own transform about z at rotationSpeed degrees per second while startWheel is set.
 * StartWheel takes milliseconds. With 20000 the spin stops at 16 s and the ball goes to the
 * centre. After another 0.5 s the ball heads to gates[gateWin], and onStopWheel fires at 18.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class RoulletteWheel : MonoBehaviour {
    public GameObject[] gates;
    public RoulletteBall ball;
    public float rotationSpeed;
    public bool startWheel;
    private int gateWin;
    public System.Action onStopWheel;

    public void StartWheel(int gateWin, long time)
    {
        SingletonPrefab<SoundManager>.Instance.PlaySound(SoundManager.Sound.WHEEL_REEL);
        this.startWheel = true;
        ball.gameObject.SetActive(true);

        ball.Run(true);

        this.gateWin = gateWin;

        StartCoroutine(_StopWheel(time/1000));
    }

    IEnumerator _StopWheel(long timeInSecond)
    {
       
        yield return new WaitForSeconds(timeInSecond -4);
        this.startWheel = false;
        ball.Run(false);
        ball.transform.DOLocalMove(Vector3.zero, 1);
        yield return new WaitForSeconds(0.5f);
        // The result number indexes gates, so the array must be ordered by number.
        ball.transform.DOLocalMove(gates[gateWin].transform.localPosition, 1);
        yield return new WaitForSeconds(2);

        onStopWheel?.Invoke();
    }

    void Update()
    {
        if (!startWheel)
            return;
        transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
    }
}
