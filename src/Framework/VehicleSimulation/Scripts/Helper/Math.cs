using UnityEngine;

namespace Helper {
	public static class Math {
		/* Rotates the input vector on the unit circle around the specified angle.
		 * @input : as vector2d-magnitude(x, y) ( eg. 5_NORTH/UP is interpreted as 5_m or ft ;-)
		 * @rotationDeg : rotation in degrees ([0; 360] clockwise)
		 */
		public static Vector2 Vector2Rotate (Vector2 input, float rotationDeg) {
			// convert to rotation in degrees to rad
			float rotationRad = Mathf.Deg2Rad * rotationDeg;
			// For example, (1, 0) rotated by 90 gives about (0, 1). A positive angle turns from x
			// toward y.
			float sin = Mathf.Sin(rotationRad);
			float cos = Mathf.Cos(rotationRad);

			return new Vector2(
				(input.x * cos) - (input.y * sin),
				(input.x * sin) + (input.y * cos)
			);
		}

		public static Vector2D Vector2Rotate (Vector2D input, float rotationDeg) {
			// convert to rotation in degrees to rad
			float rotationRad = Mathf.Deg2Rad * rotationDeg;
			// Same rotation as above, with the input's x and z as the plane axes.
			float sin = Mathf.Sin(rotationRad);
			float cos = Mathf.Cos(rotationRad);

			return new Vector2D(
				(input.x * cos) - (input.z * sin),
				(input.x * sin) + (input.z * cos)
			);
		}

		public static int CountIntDigits (int n) {
			if (n < 0) {
				// int.MinValue has no positive counterpart, so it maps to int.MaxValue. Both have
				// 10 digits.
				n = (n == int.MinValue) ? int.MaxValue : -n;
			}
			
			if (n < 10) {
				return 1;
			}
			if (n < 100) {
				return 2;
			}
			if (n < 1000) {
				return 3;
			}
			if (n < 10000) {
				return 4;
			}
			if (n < 100000) {
				return 5;
			}
			if (n < 1000000) {
				return 6;
			}
			if (n < 10000000) {
				return 7;
			}
			if (n < 100000000) {
				return 8;
			}
			if (n < 1000000000) {
				return 9;
			}
			// int.MaxValue is 2147483647, so no int is wider than 10 digits.
			return 10;
		}
	} // class: Math
} // namespace: Helper
