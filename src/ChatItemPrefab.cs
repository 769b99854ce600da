using UnityEngine;
using UnityEngine.UI;


public class ChatItemPrefab : MonoBehaviour
{
    public Text textContent;

    private static string[] NAME_COLORS = new string[]
    {
        "#FFA07AFF",
        "#FF69B4FF",
        "#FF7F50FF",
        "#EE82EEFF",
        "#7FFF00FF",
        "#66CDAAFF",
        "#00BFFFFF"
    };

    private static string CONTENT_COLOR = "#FFFFFFFF";
    private static string NOTIFY_COLOR = "#00FF00FF";

    public void FillData(ChatInfo chatInfo)
    {
        // A text message is a user message shown with a colored name; any other type is shown as a
        // centered notice.
        if(chatInfo.msgType == CSChat.MSG_TYPE_TEXT) 
        {
            // The name color is chosen by userId modulo seven, so the same user always gets the
            // same color, e.g. id 10 gives index 3.
            textContent.text = "<color=" + NAME_COLORS[chatInfo.userInfo.userId % NAME_COLORS.Length] + ">" + chatInfo.userInfo.name + ":</color> <color=" + CONTENT_COLOR + ">" + chatInfo.text + "</color>";
        } else
        {
            // Alignment is set only on this branch, so a reused item that was once a notice would
            // stay centered.
            textContent.alignment = TextAnchor.MiddleCenter;
            textContent.text = "<color=" + NOTIFY_COLOR + ">" + chatInfo.text + "</color>";
        }        
    }
}
