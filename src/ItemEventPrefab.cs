/*
 * One row in the event list. FillData stores the event and its owning dialog, shows any non-empty
 * title and content, and wires the button. A click acts on the event's action code.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemEventPrefab : BaseController
{

    private static String  TAG = typeof (ItemEventPrefab).Name;
    public Text textTitle;
    public Text textContent;
    public Button button;
    private EventInfo eventInfo;
    private DialogEventPrefab parent;
    
    private const string TITLE_COLOR = "#ffae00ff";
    private const string CONTENT_COLOR = "#ffffffff";
    private const string TITLE_COLOR_READED = "#ffae00AA";
    private const string CONTENT_COLOR_READED = "#ffffffAA";

    public void FillData(EventInfo eventInfo,DialogEventPrefab parent) {
        this.parent = parent;
        this.eventInfo = eventInfo;
        // An empty or null title or content leaves the prefab's text as it is.
        if(!string.IsNullOrEmpty(eventInfo.title))
        {
            textTitle.text = eventInfo.title;
        }
        
        if(!string.IsNullOrEmpty(eventInfo.content))
        {
            textContent.text =eventInfo.content;
        }
        
        // A listener is added per call, so FillData runs once per row.
        button.onClick.AddListener(OnButtonClick);
    }

    public void OnButtonClick() {
        // ACTION_OPEN_URL opens the event's link and ACTION_OPEN_TOPUP closes this list and opens
        // the feature dialog on the card top-up tab. Any other value does nothing.
        switch  ( eventInfo.action) {
        case EventInfo.ACTION_OPEN_URL:
             // A null url does nothing, while an empty string still goes to OpenURL.
             if(eventInfo.url !=null) {
                Application.OpenURL(eventInfo.url);
            }

            break;
         case EventInfo.ACTION_OPEN_TOPUP:
             // The event dialog closes before the feature dialog opens, so only the top-up tab
             // remains on screen.
             parent.Close();
             Singleton<DialogService>.Instance.ShowDialog(new DialogFeature(DialogFeature.TAB_CARD_TOP_UP));
             break;    
             }
    }
}
