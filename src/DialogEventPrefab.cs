/// <summary>
/// Placeholder: the view is written with its own issue.
/// </summary>
[Prefab(name = "Prefabs/Dialog/Event/DialogEventPrefab", siblingIndex = 100)]
public class DialogEventPrefab : BaseDialog<DialogEvent, DialogEventPrefab>
{
	protected override void Init()
	{
	}
}
