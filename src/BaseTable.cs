/*
 * Base for table views: ShowDialog stores the data and runs the subclass Init, Close lets the data
 * clean up before destroying the object, and IsTable compares game and table ids.
 */
using UnityEngine;

public abstract class BaseTable<T, R> : SingletonPrefab<R>, IDialogView<T> where T : AbstractDialogData where R : SingletonPrefab<R>
{
	protected T data;
	protected abstract void Init ();

	protected TableInfo tableInfo {
		get;
		set;
	}
	protected int state {
		get;
		set;
	}

	public virtual void ShowDialog (T data)
	{
		this.data = data;
		Init ();
	}

	protected void Close ()
	{
		if (data != null) {
			data.OnDestroy ();
		}
		Object.Destroy (gameObject);
	}

	public bool IsTable (TableInfo tableInfo)
	{
		if (this.tableInfo == null) {
			return false;
		}
		return tableInfo.gameId == this.tableInfo.gameId && tableInfo.tableId == this.tableInfo.tableId;
	}
}
