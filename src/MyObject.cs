/*
 * Finds objects in a hierarchy.
 */
using UnityEngine;

public static class MyObject
{
	/// <summary>The first descendant of root with the name, active or not, else null.</summary>
	public static GameObject GetChildFromAll (Component root, string name)
	{
		Transform t = root.transform;
		for (int i = 0; i < t.childCount; i++) {
			Transform child = t.GetChild (i);
			if (child.name == name) return child.gameObject;
			GameObject found = GetChildFromAll (child, name);
			if (found != null) return found;
		}
		return null;
	}
}
