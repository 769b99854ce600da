/*
 * Returns a group's first active toggle, or null when none is on.
 */
using UnityEngine.UI;
using System.Linq;

public static class ToggleGroupExtension
{
    public static Toggle GetActive(this ToggleGroup aGroup)
    {
        return aGroup.ActiveToggles().FirstOrDefault();
    }
}
