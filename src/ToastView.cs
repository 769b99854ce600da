/*
 * Toast message: ShowDialog optionally reparents the toast under data.parent and stops its earlier
 * tweens. It then starts two sequences, one popping the text in and one holding the view before
 * shrinking it away and closing it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


[Prefab(name = "Prefabs/View/Toast/ToastPrefab", siblingIndex = 100)]
public class ToastView : BaseDialog<Toast, ToastView>
{

    public Text textContent;
    public GameObject fadeView;
    public CanvasGroup canvas;
	
	private static string TAG = typeof(ToastView).Name;

    protected override void Init()
    {
    }

    public override void ShowDialog(Toast data)
    {
        base.ShowDialog(data);
        if (data.parent != null)
        {
            transform.SetParent(data.parent);
            transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.one;
        }
        // Both sequences target gameObject, so this kills a toast still animating from an earlier
        // call before restarting.
        DOTween.Kill(gameObject);

        canvas.alpha = 2;
        textContent.text = data.content;
        canvas.DOKill();
        fadeView.transform.localScale = 2 * Vector3.one;
        textContent.transform.localScale = Vector3.zero;

        Sequence textSequence = DOTween.Sequence().SetTarget(gameObject);
        textSequence.Append(textContent.transform.DOScale(1.1f, 0.3f));
        textSequence.Append(textContent.transform.DOScale(1f, 0.1f));
        textSequence.Play();

        Sequence fadeSequence = DOTween.Sequence().SetTarget(gameObject);

        fadeSequence.Append(fadeView.transform.DOScale(1, 0.3f));
        // data.type acts as the total duration in seconds: 0.3 + (type - 0.6) + 0.3, so type 3
        // shows the toast for 3 seconds.
        fadeSequence.Append(fadeView.transform.DOScale(1, data.type - 0.6f));
        fadeSequence.Append(gameObject.transform.DOScale(0f, 0.3f));
        fadeSequence.Play().OnComplete(() => Close());
    }
}
