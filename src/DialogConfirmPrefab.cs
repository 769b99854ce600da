/// <summary>
/// Placeholder: the view is written with its own issue.
/// </summary>
[Prefab(name = "Prefabs/Dialog/Confirm/DialogConfirmPrefab", siblingIndex = 100)]
public class DialogConfirmPrefab : BaseDialog<DialogConfirm, DialogConfirmPrefab>
{
	protected override void Init()
	{
	}
}
