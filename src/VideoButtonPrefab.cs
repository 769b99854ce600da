/*
 * Floating rewarded-video button whose look follows the latest SCVideoReward state, read from
 * GameManager at Init and from SC_VIDEO_REWARD messages later. A tap that does not end a drag
 * shows a rewarded ad only when the state is not disabled, the wait time has passed and an ad is
 * ready. When EasyMobile reports the ad completed, the button asks the server for the coin.
 */
using UnityEngine;
using UnityEngine.UI;


[Prefab(name = "Prefabs/View/FloatButton/VideoButtonPrefab", siblingIndex = 120)]
public class VideoButtonPrefab : BaseDialog<VideoButton, VideoButtonPrefab>
{
    public Vector3 StartPos = Vector3.zero;
    public GameObject timeContainer;
    public TextCountDown lblCountDown;

    private static string TAG = typeof(VideoButtonPrefab).Name;

    private Vector3 startPos;
    private bool isDrag = false;

    protected override void Init()
    {

        gameObject.transform.localPosition = StartPos;

        GetComponent<Button>().onClick.AddListener(OnClick);
        // Subscribed here and removed in OnDestroy, so a destroyed button no longer reacts to
        // completed ads.
        EasyMobile.Advertising.RewardedAdCompleted += OnRewardedAdCompleted;

        if(GameManager.Instance.sCVideoReward != null) 
        {
            UpdateState(GameManager.Instance.sCVideoReward);
        }
    }

    public void UpdateState(SCVideoReward sCVideoReward)
	{
        // STATE_DISABLE shows a dimmed, disabled-looking button; STATE_ENABLE shows the countdown
        // until the video can be watched again.
        GetComponent<CanvasGroup>().alpha = sCVideoReward.state == SCVideoReward.STATE_DISABLE ? 0.5f : 1f;
        timeContainer.SetActive(sCVideoReward.state == SCVideoReward.STATE_ENABLE);
        if (sCVideoReward.state == SCVideoReward.STATE_ENABLE)
		{
			// Remaining wait in milliseconds, clamped at zero once timeExpired has passed.
			long timeToLive = sCVideoReward.timeExpired - AppUtils.CurrentTimeMiliseconds ();
			if(timeToLive < 0)
			{
				timeToLive = 0;
			}

            // The cast applies before the division, so the countdown gets whole seconds; for
            // example, 90,500 ms left gives 90.
            lblCountDown.StartCountDown((int) timeToLive / 1000, () => {
                timeContainer.SetActive(false);
            }, false, 0f, true);
        }
	}

    public void OnMouseDrag()
    {
        if (isDrag)
        {
            return;
        }

        // Moving more than 5 units since mouse-down marks a drag, and the next click only clears
        // the flag.
        if (Vector3.Distance(startPos, gameObject.transform.localPosition) > 5)
        {
            isDrag = true;
        }
    }

    public void OnMouseDown()
    {
        startPos = gameObject.transform.localPosition;
    }

    private void OnClick()
    {
        if (isDrag)
        {
            isDrag = false;
            return;
        }

        if(GameManager.Instance.sCVideoReward == null)
        {
            return;
        }

        if (GameManager.Instance.sCVideoReward.state == SCVideoReward.STATE_DISABLE)
        {
            return;
        }

		// timeExpired is in the same milliseconds as CurrentTimeMiliseconds; a click before it
		// passes does nothing.
		if(GameManager.Instance.sCVideoReward.timeExpired > AppUtils.CurrentTimeMiliseconds())
		{
			return;
		}

        bool isRewardedAdReady = EasyMobile.Advertising.IsRewardedAdReady();
        Debug.Log("============> " + isRewardedAdReady);
        if (isRewardedAdReady)
        {
            EasyMobile.Advertising.ShowRewardedAd();
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        EasyMobile.Advertising.RewardedAdCompleted -= OnRewardedAdCompleted;
    }

    // The ad has been watched: the server grants its coin.
    private void OnRewardedAdCompleted(EasyMobile.RewardedAdNetwork network, EasyMobile.AdPlacement placement)
    {
        SendMessage(new CSReceiveCoinVideoReward());
    }

    [Message("SC_VIDEO_REWARD", true)]
    public void OnSCShowButtonRewarded(SCVideoReward sCVideoReward)
    {
        UpdateState(sCVideoReward);
    }
}
