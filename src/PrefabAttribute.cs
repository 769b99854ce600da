using System;

/// <summary>
/// The Resources path of a SingletonPrefab's prefab, and its sibling index under the canvas (higher
/// draws on top).
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class PrefabAttribute : Attribute
{
	public string name { get; set; }
	public int siblingIndex { get; set; }

	public PrefabAttribute()
	{
	}

	public PrefabAttribute(string name)
	{
		this.name = name;
	}
}
