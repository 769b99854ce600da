/// <summary>
/// Placeholder: the mini game is written with its own issue.
/// </summary>
[Prefab(name = "Prefabs/MiniGame/Wheel/WheelPrefab", siblingIndex = 100)]
public class WheelPrefab : BaseTable<MiniGame, WheelPrefab>
{
	protected override void Init()
	{
	}
}
