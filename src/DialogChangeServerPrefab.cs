/// <summary>
/// Placeholder: the view is written with its own issue.
/// </summary>
[Prefab(name = "Prefabs/Dialog/ChangeServer/DialogChangeServerPrefab", siblingIndex = 100)]
public class DialogChangeServerPrefab : BaseDialog<DialogChangeServer, DialogChangeServerPrefab>
{
	protected override void Init()
	{
	}
}
