using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A country flag: the image appConfig.flagUrl + country + ".png", downloaded into the RawImage on
/// this object.
/// </summary>
public class Flag : MonoBehaviour
{
	public void LoadFlag(string country)
	{
		// Without a country the image stays as it was, as for an avatar.
		if (string.IsNullOrEmpty(country))
		{
			return;
		}
		AppUtils.LoadImage(GetComponent<RawImage>(), Singleton<GameManager>.Instance.appConfig.flagUrl + country + ".png");
	}
}
