/*
 * A clickable table cell that passes its own GameObject to OnClick on pointer down, and the
 * controller reads the gate ID from that object's name. HighLight depends on the serialized type:
 * GATE_0 flashes red, GATE_NORMAL gets a fire effect, and other types show nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core.PathCore;

public class RoulletteGate : MonoBehaviour, IPointerDownHandler
{
    [SerializeField] private RoulletteConfig.Gate gateType;

    public Action<GameObject> OnClick;

    public RoulletteConfig.Gate Type
    {
        get { return this.gateType; }
    }


    public void HighLight()
    {
        switch (gateType)
        {
            case RoulletteConfig.Gate.GATE_0 :
                // Ten yoyo loops of 0.2 s take 2 s and, being an even count, end on the starting
                // colour.
                GetComponent<Image>().DOColor(Color.red, 0.2f).SetLoops(10, LoopType.Yoyo);
                break;
            case RoulletteConfig.Gate.GATE_NORMAL:
                this.gameObject.AddComponent<_2dxFX_Fire>();
                StartCoroutine(this.StopHighLight());
                break;
        }
    }

    IEnumerator StopHighLight()
    {
        yield return new WaitForSeconds(2);
        _2dxFX_Fire fxFire = this.GetComponent<_2dxFX_Fire>();
        Destroy(fxFire);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        OnClick?.Invoke(this.gameObject);
    }
}
