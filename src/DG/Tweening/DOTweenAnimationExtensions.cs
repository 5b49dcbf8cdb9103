/*
 * Adds an extension on any Component that reports whether it is an instance of T.
 */
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTweenAnimationExtensions
	{
		public static bool IsSameOrSubclassOf<T>(this Component t) { return t is T; }
    }
}
