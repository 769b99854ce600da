using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Shared helpers: logging, number and date formats, the settings kept on the device, images.
/// </summary>
public static class AppUtils
{
	private const string ACCESS_TOKEN = "access_token";
	private const string SOUND = "sound";
	private const string MUSIC = "music";
	private const string NOTIFICATION = "notification";
	private const string VOTE_STAR = "vote_star";

	private static readonly System.Random random = new System.Random();

	// Each row: the plain letter, then its accented forms.
	private static readonly string[] ACCENTS = {
		"aàáạảãâầấậẩẫăằắặẳẵ", "AÀÁẠẢÃÂẦẤẬẨẪĂẰẮẶẲẴ", "dđ", "DĐ", "eèéẹẻẽêềếệểễ", "EÈÉẸẺẼÊỀẾỆỂỄ",
		"iìíịỉĩ", "IÌÍỊỈĨ", "oòóọỏõôồốộổỗơờớợởỡ", "OÒÓỌỎÕÔỒỐỘỔỖƠỜỚỢỞỠ", "uùúụủũưừứựửữ", "UÙÚỤỦŨƯỪỨỰỬỮ",
		"yỳýỵỷỹ", "YỲÝỴỶỸ"
	};

	public static void Log(string tag, string msg)
	{
		Debug.Log(tag + ": " + msg);
	}

	public static void Error(Exception e)
	{
		Debug.LogException(e);
	}

	public static long CurrentTimeMiliseconds()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	/// <summary>
	/// 1234567 gives "1.234.567".
	/// </summary>
	public static string FormatCoin(long coin)
	{
		return coin.ToString("#,0", CultureInfo.InvariantCulture).Replace(',', '.');
	}

	public static string FormatDollar(double price)
	{
		return "$" + price.ToString("0.00", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Epoch milliseconds as local "dd/MM/yyyy HH:mm".
	/// </summary>
	public static string FormatDate(long time)
	{
		return DateTimeOffset.FromUnixTimeMilliseconds(time).LocalDateTime.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Short money: 1500 gives "1.5K", 2000000 gives "2M".
	/// </summary>
	public static string withSuffix(this long money)
	{
		string[] suffixes = { "", "K", "M", "B" };
		double value = money;
		int i = 0;
		while (Math.Abs(value) >= 1000 && i < suffixes.Length - 1) {
			value /= 1000;
			i++;
		}
		return value.ToString("0.#", CultureInfo.InvariantCulture) + suffixes[i];
	}

	/// <summary>
	/// A random local point inside the rect.
	/// </summary>
	public static Vector3 RandomPositionInside(this RectTransform rectTransform)
	{
		Rect rect = rectTransform.rect;
		return new Vector3(rect.x + (float)random.NextDouble() * rect.width, rect.y + (float)random.NextDouble() * rect.height, 0);
	}

	public static string GetAccessToken()
	{
		return PlayerPrefs.HasKey(ACCESS_TOKEN) ? PlayerPrefs.GetString(ACCESS_TOKEN) : null;
	}

	public static void SetAccessToken(string accessToken)
	{
		PlayerPrefs.SetString(ACCESS_TOKEN, accessToken);
		PlayerPrefs.Save();
	}

	// The sound, music and notification switches are on until turned off, and the vote star 0 until
	// voted. Each is kept on the device and in GameManager.settingInfo, which is sent to the server.
	private static bool IsOn(string key)
	{
		return !PlayerPrefs.HasKey(key) || PlayerPrefs.GetInt(key) == 1;
	}

	private static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	private static SettingInfo Setting()
	{
		GameManager gameManager = Singleton<GameManager>.Instance;
		if (gameManager.settingInfo == null) {
			gameManager.settingInfo = new SettingInfo();
		}
		return gameManager.settingInfo;
	}

	public static bool IsOnSound()
	{
		return IsOn(SOUND);
	}

	public static void SetOnSound(bool on)
	{
		SetInt(SOUND, on ? 1 : 0);
		Setting().sound = on;
	}

	public static bool IsOnMusic()
	{
		return IsOn(MUSIC);
	}

	public static void SetOnMusic(bool on)
	{
		SetInt(MUSIC, on ? 1 : 0);
		Setting().music = on;
	}

	public static bool IsOnNotification()
	{
		return IsOn(NOTIFICATION);
	}

	public static void SetOnNotification(bool on)
	{
		SetInt(NOTIFICATION, on ? 1 : 0);
		Setting().notification = on;
	}

	public static int GetVoteStar()
	{
		return PlayerPrefs.HasKey(VOTE_STAR) ? PlayerPrefs.GetInt(VOTE_STAR) : 0;
	}

	public static void SetVoteStar(int star)
	{
		SetInt(VOTE_STAR, star);
		Setting().rate = star;
	}

	/// <summary>
	/// On logout: the token and the player are forgotten, so the next start opens Login.
	/// </summary>
	public static void ClearCacheLogout()
	{
		PlayerPrefs.DeleteKey(ACCESS_TOKEN);
		PlayerPrefs.Save();
		Singleton<GameManager>.Instance.me = null;
	}

	public static void PlayMusic()
	{
		SoundManager.Instance.PlayMusic();
	}

	public static void StopMusic()
	{
		SoundManager.Instance.StopMusic();
	}

	public static void RemoveAllChild(GameObject parent)
	{
		foreach (Transform child in parent.transform) {
			Object.Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// Vietnamese letters without their marks: "Đập lợn" gives "Dap lon".
	/// </summary>
	public static string RemoveAccent(string text)
	{
		StringBuilder builder = new StringBuilder(text);
		for (int i = 0; i < builder.Length; i++) {
			foreach (string accents in ACCENTS) {
				if (accents.IndexOf(builder[i], 1) > 0) {
					builder[i] = accents[0];
					break;
				}
			}
		}
		return builder.ToString();
	}

	/// <summary>
	/// Keeps letters, digits, spaces and plain punctuation; may give "".
	/// </summary>
	public static string RemoveSpecialCharacter(string text)
	{
		return Regex.Replace(text, "[^a-zA-Z0-9 .,!?]", "");
	}

	/// <summary>
	/// An avatar is a file under appConfig.avatarUrl, or a full URL.
	/// </summary>
	public static void LoadAvatar(RawImage image, string avatar)
	{
		if (string.IsNullOrEmpty(avatar)) {
			return;
		}
		LoadImage(image, avatar.StartsWith("http") ? avatar : Singleton<GameManager>.Instance.appConfig.avatarUrl + avatar);
	}

	/// <summary>
	/// Downloads the image into the RawImage; a failed download leaves it as it was, and one that comes
	/// after the RawImage was destroyed is dropped.
	/// </summary>
	public static void LoadImage(RawImage image, string url)
	{
		new HTTPRequest(new Uri(url), HTTPMethods.Get, (request, response) => {
			if (response == null || !response.IsSuccess) {
				Log("AppUtils", "Cannot load image " + url);
				return;
			}
			if (image == null) {
				return;
			}
			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(response.Data);
			image.texture = texture;
		}).Send();
	}

	public static string GetEmojiUrl(string file)
	{
		return Singleton<GameManager>.Instance.appConfig.emojiUrl + file;
	}

	public static string GetRuleUrl(GameId gameId)
	{
		return Singleton<GameManager>.Instance.appConfig.ruleUrl + (int)gameId;
	}
}
