using UnityEngine;

/// <summary>
/// Determines how to handle animation sets that reach the end of the animation.
/// </summary>
public enum Ferr2D_LoopMode
{
	/// <summary>
	/// Sprite will stop on the last frame upon reaching the end of the animation.
	/// </summary>
	Stop = 0,
	
	/// <summary>
	/// Sprite will loop the animation upon reaching the end of the animation.
	/// </summary>
	Loop,
	
	/// <summary>
	/// Sprite will call the "OnEndAnimation" delagate.
	/// </summary>
	Next
}
