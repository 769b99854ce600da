/*
 * One emoji cell: LoadEmoji uses the image from local resources when there is one and otherwise
 * fetches it by URL. Show sets up a clickable picker item that passes its emoji name to the
 * callback given to RegisterClick. ShowAndEffect displays an emoji with a punch animation that
 * hides it when done, and plays a sound either way.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using DG.Tweening;
using System;

public class Emoji : BaseController
{
	private String emoji;
    private TableInfo tableInfo;
    private Action<String> onClick;

    public virtual void Start()
    {
        base.Start();
    }

	public void SetTableInfo(TableInfo tableInfo)
	{
		this.tableInfo = tableInfo;
	}
    public void Show(String emoji)
    {
        gameObject.SetActive(true);
        this.emoji = emoji;
        LoadEmoji(emoji);

        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void RegisterClick(Action<String> onClick)
    {
        this.onClick = onClick;
    }

    public void ShowAndEffect(String emoji)
    {
        gameObject.SetActive(true);
        if (LoadEmoji(emoji))
        {
            StartCoroutine(Effect());
        }

        SoundManager.Instance.PlaySound(SoundManager.Sound.HAVE_MSG, false);
    }

    private bool LoadEmoji(String emoji)
    {
        if (emoji == null)
        {
            return false;
        }

        gameObject.transform.localScale = Vector3.one;
        // The resource path drops the extension, so "7.png" is looked up as Images/Emoji/7; the
        // full name, extension included, builds the fallback URL.
        Sprite sprite = Resources.Load<Sprite>("Images/Emoji/" + emoji.Replace(".png", String.Empty));
        if (sprite == null)
        {
            AppUtils.LoadImage(gameObject.GetComponent<RawImage>(), AppUtils.GetEmojiUrl(emoji));
        }
        else
        {
            gameObject.GetComponent<RawImage>().texture = sprite.texture;
            gameObject.GetComponent<RawImage>().SetNativeSize();
        }

        return true;
    }

    public IEnumerator Effect()
    {
        // Punches 10 units upward over 3 seconds with 5 vibrations; the coroutine only starts the
        // tween and ends at once.
        gameObject.transform.DOPunchPosition (new Vector3 (0, 10, 0), 3, 5).OnComplete(() => {
            gameObject.SetActive(false);
        });
		yield break;
    }

    public void OnClick()
    {
        if (emoji == null)
        {
            return;
        }

        if (onClick != null)
        {
            onClick(emoji);
        }
    }
}
