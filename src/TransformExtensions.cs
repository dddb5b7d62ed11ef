/*
 * Copies another transform's world position and rotation onto a transform, leaving its scale
 * untouched.
 */
using UnityEngine;

namespace uEUtz8534643LCraV951uscf
{
	public static class TransformExtensions
	{
		public static void Set(this Transform transform, Transform source)
		{
			transform.position = source.position;
			transform.rotation = source.rotation;
		}
	}
}
