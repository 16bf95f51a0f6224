/*
 * Three integer layer constants for background, front plane and detail plane.
 */
using UnityEngine;

namespace Endless2DTerrain
{
public static class RenderQueue
{
	public const int FrontPlane = 1;
	public const int DetailPlane = 2;
	public const int Background = 0;
}
}
