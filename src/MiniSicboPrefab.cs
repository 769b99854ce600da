/// <summary>
/// Placeholder: the mini game is written with its own issue.
/// </summary>
[Prefab(name = "Prefabs/MiniGame/MiniSicbo/MiniSicboPrefab", siblingIndex = 100)]
public class MiniSicboPrefab : BaseTable<MiniGame, MiniSicboPrefab>
{
	protected override void Init()
	{
	}
}
