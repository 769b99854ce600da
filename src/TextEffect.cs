/*
 * Spawns a Text popup from the Prefabs/Game/TextEffect resource, animates it in and destroys it
 * after a delay. Create instantiates the prefab, and SetText and SetSize edit its Text component.
 * Every StartEffectAndDestroy overload routes to the five-argument one, which parents and
 * positions the object, then scales it from zero to 1.2 and back to 1 before scheduling
 * EffectFinish.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TextEffect : MonoBehaviour
{
    System.Action FinishAction;

    public static TextEffect Create()
    {
        GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Game/TextEffect", typeof(GameObject)));
        TextEffect text = obj.GetComponent<TextEffect>();

        return text;
    }

    public void SetText(string text)
    {
        gameObject.GetComponent<Text>().text = text;
    }

    public void SetSize(int size)
    {
        gameObject.GetComponent<Text>().fontSize = size;
    }

    public void StartEffectAndDestroy(Transform parent, Vector3 fromLocalPos, float time = 3)
    {
        StartEffectAndDestroy(parent, fromLocalPos, fromLocalPos, null, time);
    }

    public void StartEffectAndDestroy(Transform parent, Vector3 fromLocalPos, Vector3 toLocalPos, float time = 3)
    {
        StartEffectAndDestroy(parent, fromLocalPos, toLocalPos, null, time);
    }

    public void StartEffectAndDestroy(Transform parent, Vector3 fromLocalPos, Vector3 toLocalPos, System.Action FinishAction, float time = 3)
    {
        this.FinishAction = FinishAction;
        gameObject.transform.SetParent(parent);
        gameObject.transform.localPosition = fromLocalPos;
        gameObject.transform.localScale = Vector3.zero;
        gameObject.transform.DOScale(1.2f, 0.3f).OnComplete(() =>
        {
            gameObject.transform.DOScale(1, 0.2f).OnComplete(() =>
            {
                // Invoke looks up EffectFinish by name, so renaming it breaks this call.
                // Subtracting 0.5 covers the two tweens (0.3 + 0.2), so the default time of 3
                // gives about 3 seconds from start to destruction.
                Invoke("EffectFinish", time - 0.5f);
            });
        });
        
    }

    public void EffectFinish()
    {
        Destroy(gameObject);
        if (FinishAction != null) FinishAction();
    }
}
