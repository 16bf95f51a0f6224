using UnityEngine;// for Unity

/// <summary>
/// Determines the direction textures will face on terrain. It effects the up texture axis.
/// </summary>
public enum Ferr2DT_TerrainDirection
{
	/// <summary>
	/// Textures face upward (normal).
	/// </summary>
	Top = 0,

	/// <summary>
	/// Textures face to the left.
	/// </summary>
	Left,

	/// <summary>
	/// Textures face to the right.
	/// </summary>
	Right,

	/// <summary>
	/// Textures face down (water).
	/// </summary>
	Bottom
}

/// <summary>
/// Determines how the terrain behaves at the start and end of the Path. Only matters if
/// the Path is open.
/// </summary>
public enum Ferr2DT_FillMode
{
	/// <summary>
	/// The terrain will be closed on both sides.
	/// </summary>
	Closed = 0,

	/// <summary>
	/// The terrain will be extended to the top of the screen on both sides.
	/// </summary>
	Skirt,

	/// <summary>
	/// The the terrain end points will be used as if they were closed.
	/// </summary>
	None,

	/// <summary>
	/// The terrain will be closed on both sides, inverted texturing.
	/// </summary>
	InvertedClosed
}
