using UnityEngine;

/// <summary>
/// This interface should be implemented on any class that manages a Ferr2D_Path.
/// </summary>
public interface Ferr2D_IPath
{
	/// <summary>
	/// RecreatePath is called externally by the Path class when building Path Constructs.
	/// </summary>
	void RecreatePath();
}
