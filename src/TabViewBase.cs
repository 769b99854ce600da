/// <summary>
/// One tab of DialogFeature; InitTab runs right after the tab is made, before its Start.
/// </summary>
public abstract class TabViewBase : BaseController
{
	public virtual void InitTab()
	{
	}
}
