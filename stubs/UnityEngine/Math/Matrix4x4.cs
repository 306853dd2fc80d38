// Stand-in for UnityEngine.Matrix4x4 (Unity can't be had here): src only stores these (bind poses); the math is for the stand-in's Transform and Camera.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Matrix4x4
	{
		// mRC = row R, column C; column vectors, as in Unity.
		internal float m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33;

		internal static Matrix4x4 identity => new Matrix4x4 { m00 = 1f, m11 = 1f, m22 = 1f, m33 = 1f };

		// Column-major, index = row + 4 * column.
		float[] ToArray() => new[] { m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33 };

		static Matrix4x4 FromArray(float[] a) => new Matrix4x4
		{
			m00 = a[0], m10 = a[1], m20 = a[2], m30 = a[3], m01 = a[4], m11 = a[5], m21 = a[6], m31 = a[7],
			m02 = a[8], m12 = a[9], m22 = a[10], m32 = a[11], m03 = a[12], m13 = a[13], m23 = a[14], m33 = a[15]
		};

		internal float this[int row, int column] => ToArray()[row + 4 * column];

		internal static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Vector3 r = Quaternion.Mul(q, Vector3.right) * s.x, u = Quaternion.Mul(q, Vector3.up) * s.y, f = Quaternion.Mul(q, Vector3.forward) * s.z;
			return new Matrix4x4
			{
				m00 = r.x, m10 = r.y, m20 = r.z, m01 = u.x, m11 = u.y, m21 = u.z,
				m02 = f.x, m12 = f.y, m22 = f.z, m03 = pos.x, m13 = pos.y, m23 = pos.z, m33 = 1f
			};
		}

		// OpenGL-style projection as Unity builds it: view space looks down -z, so a camera's world-to-camera matrix is
		// TRS(0, identity, (1, 1, -1)) * TRS(position, rotation, 1).inverse.
		internal static Matrix4x4 Perspective(float fovDegrees, float aspect, float near, float far)
		{
			float c = 1f / MathF.Tan(fovDegrees * Mathf.Deg2Rad * 0.5f);
			return new Matrix4x4
			{
				m00 = c / aspect, m11 = c, m22 = (far + near) / (near - far), m23 = 2f * far * near / (near - far), m32 = -1f
			};
		}

		internal static Matrix4x4 Mul(Matrix4x4 a, Matrix4x4 b)
		{
			float[] x = a.ToArray(), y = b.ToArray(), m = new float[16];
			for (int r = 0; r < 4; r++)
				for (int c = 0; c < 4; c++)
					for (int k = 0; k < 4; k++)
						m[r + 4 * c] += x[r + 4 * k] * y[k + 4 * c];
			return FromArray(m);
		}

		// Gauss-Jordan with partial pivoting; a singular matrix gives the zero matrix, as in Unity.
		internal Matrix4x4 inverse
		{
			get
			{
				float[] a = ToArray(), inv = identity.ToArray();
				for (int c = 0; c < 4; c++)
				{
					int p = c;
					for (int r = c + 1; r < 4; r++)
						if (MathF.Abs(a[r + 4 * c]) > MathF.Abs(a[p + 4 * c]))
							p = r;
					if (MathF.Abs(a[p + 4 * c]) < 1e-12f)
						return default;
					for (int k = 0; k < 4; k++)
					{
						(a[c + 4 * k], a[p + 4 * k]) = (a[p + 4 * k], a[c + 4 * k]);
						(inv[c + 4 * k], inv[p + 4 * k]) = (inv[p + 4 * k], inv[c + 4 * k]);
					}
					float d = a[c + 4 * c];
					for (int k = 0; k < 4; k++)
					{
						a[c + 4 * k] /= d;
						inv[c + 4 * k] /= d;
					}
					for (int r = 0; r < 4; r++)
					{
						float f = a[r + 4 * c];
						if (r == c || f == 0f)
							continue;
						for (int k = 0; k < 4; k++)
						{
							a[r + 4 * k] -= f * a[c + 4 * k];
							inv[r + 4 * k] -= f * inv[c + 4 * k];
						}
					}
				}
				return FromArray(inv);
			}
		}

		internal Vector3 MultiplyPoint(Vector3 p)
		{
			float w = m30 * p.x + m31 * p.y + m32 * p.z + m33;
			return Vector3.Div(MultiplyPoint3x4(p), w);
		}

		internal Vector3 MultiplyPoint3x4(Vector3 p) => MultiplyVector(p) + new Vector3(m03, m13, m23);

		internal Vector3 MultiplyVector(Vector3 v) => new Vector3(
			m00 * v.x + m01 * v.y + m02 * v.z,
			m10 * v.x + m11 * v.y + m12 * v.z,
			m20 * v.x + m21 * v.y + m22 * v.z);
	}
}
