using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts
{
	public static class UnityExtensions
	{
		private static readonly Type[] UnityTypesToRecognize = {typeof(AvatarHistory)};

		static UnityExtensions()
		{
			// Combines the library's serializable types with every loaded subtype of the listed
			// Unity types, leaving out the listed base types themselves.
			var typesToSerialize = ScenarioManagerLibrary.Common.Util.TypesToSerialize.ToList();

			var assemblyTypesToSerialize = AppDomain.CurrentDomain
				.GetAssemblies()
				.SelectMany(lAssembly => lAssembly.GetTypes(),
				            (lAssembly, lType) => new {lAssembly, lType})
				.Where(a => UnityTypesToRecognize.Any(t => t.IsAssignableFrom(a.lType) && !UnityTypesToRecognize.Contains(a.lType)))
				.Select(a => a.lType)
				.ToList();

			assemblyTypesToSerialize.AddRange(typesToSerialize);

			TypesToSerialize = assemblyTypesToSerialize.ToArray();
		}
		
		public static Type[] TypesToSerialize { get; private set; }
		public static Sprite CreateSprite(this Texture2D image)
		{
			// The pivot is normalized, so the sprite is centered on its texture.
			return Sprite.Create(
				image,
				new Rect(0, 0, image.width, image.height),
				new Vector2(0.5f, 0.5f)
				);
		}
		public static Quaternion ClampRotationAroundXAxis(this Quaternion q, float minimumX, float maximumX)
		{
			// Dividing by w sets q.x to tan of half the X angle; 114.59156 is 2 times 180/pi, so
			// for q.x = tan(15°), angleX is 30. 0.008726646 is pi/360 and returns the clamped
			// angle to tan of half.
			q.x /= q.w;
			q.y /= q.w;
			q.z /= q.w;
			q.w = 1.0f;

			float angleX = 114.59156f * Mathf.Atan(q.x);
			angleX = Mathf.Clamp(angleX, minimumX, maximumX);
			q.x = Mathf.Tan(0.008726646f * angleX);

			return q;
		}

		/// <summary>
		/// Will check if the rect of this RectTransform overlaps with the other RectTransform
		/// It takes into account the size AND the position of both RectTransforms
		/// <returns>True if the rects overlaps</returns>
		/// </summary>
		public static bool Overlaps(this RectTransform lhs, RectTransform other, Vector2 offset)
		{
			// To make the comparisons make sense, calculate the worldspace rect by adding the transform position to the rect.x and rect.y values
			var lhsWorldSpaceRect = lhs.rect;
			// Adds the world position to the local rect offset, which ignores scale and rotation;
			// the offset shifts only the other rect.
			lhsWorldSpaceRect.x += lhs.transform.position.x;
			lhsWorldSpaceRect.y += lhs.transform.position.y;
			var otherWorldSpaceRect = other.rect;
			otherWorldSpaceRect.x += other.transform.position.x + offset.x;
			otherWorldSpaceRect.y += other.transform.position.y + offset.y;

			return lhsWorldSpaceRect.Overlaps(otherWorldSpaceRect);
		}
		/// <summary>
		/// Copies RectTransform lhs from RectTransform rhs
		/// </summary>
		public static void CopyFrom(this RectTransform lhs, RectTransform rhs)
		{
			lhs.anchoredPosition = rhs.anchoredPosition;
			lhs.anchorMax = rhs.anchorMax;
			lhs.anchorMin = rhs.anchorMin;
			lhs.offsetMax = rhs.offsetMax;
			lhs.offsetMin = rhs.offsetMin;
			lhs.pivot = rhs.pivot;
			// Setting position last overrides the anchored position and offsets set above it.
			lhs.position = rhs.position;
			lhs.rotation = rhs.rotation;
			lhs.localScale = rhs.localScale;
		}
	}
}
