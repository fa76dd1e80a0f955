/*
 * Numbers a 3x3 screen grid row by row as row*3 + column + 1, counting from zero. For example,
 * MIDDLE_RIGHT is 1*3 + 2 + 1 = 6.
 */
using UnityEngine;

namespace Ads
{
	public class TemplateAdPosition
	{
		
		/// <summary>
		/// These are static readonly rather than const, so they cannot be used as switch case
		/// labels.
		/// </summary>
		public static readonly int TOP_LEFT = 1;
		public static readonly int TOP_CENTER = 2;
		public static readonly int TOP_RIGHT = 3;

		public static readonly int MIDDLE_LEFT = 4;
		public static readonly int MIDDLE_CENTER = 5;
		public static readonly int MIDDLE_RIGHT = 6;

		public static readonly int BOTTOM_LEFT = 7;
		public static readonly int BOTTOM_CENTER = 8;
		public static readonly int BOTTOM_RIGHT = 9;

	}
}
