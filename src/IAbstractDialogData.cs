/// <summary>
/// Marks the data a pop-up is opened with (AbstractDialogData).
/// </summary>
public interface IAbstractDialogData
{
}
