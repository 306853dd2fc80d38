/*
 * Vector on the horizontal plane that stores only x and z, for ground-plane math. Conversions to
 * and from Unity vectors are implicit: a Vector2's y becomes z, a Vector3 loses its y, and
 * converting back to Vector3 sets y to 0.
 */
using System;
using UnityEngine;

[Serializable]
public struct Vector2D
{
	public Vector2D( float x, float z )
	{
		this.x = x;
		this.z = z;
	}

	public Vector2D( Vector2D v2D )
	{
		x = v2D.x;
		z = v2D.z;
	}

	public Vector2D( Vector2 v2 )
	{
		x = v2.x;
		z = v2.y;
	}

	public Vector2D( Vector3 v3 )
	{
		x = v3.x;
		z = v3.z;
	}

	public float x;
	public float z;

	public float magnitude
	{
		get { return Mathf.Sqrt( x * x + z * z ); }
	}

	public float sqrMagnitude
	{
		get { return x * x + z * z; }
	}

	public Vector2D normalized
	{
		get
		{
			Vector2D v = new Vector2D(this);
			// Only the copy is normalized, so this vector is left unchanged. A zero vector comes
			// back as zero after a warning.
			v.Normalize();
			return v;
		}
	}

	public void Normalize()
	{
		float mag = magnitude;
		if( mag > 0 )
		{
			float oneOverMag = 1 / mag;
			x *= oneOverMag;
			z *= oneOverMag;
		}
		else
		{
			Debug.LogWarning( "Cannot normalize zero length Vector2D" );
		}
	}
	
	public static float Angle( Vector2D from, Vector2D to )
	{
		// The clamp keeps float drift just past ±1 from turning Acos into NaN. For example,
		// forward against right gives Acos(0) = 90 degrees, and a zero-length argument also yields
		// 90 after warnings.
		return Mathf.Acos( Mathf.Clamp( Dot( from.normalized, to.normalized ), -1f, 1f ) ) * Mathf.Rad2Deg;
	}

	public static float Distance( Vector2D a, Vector2D b )
	{
		float diffX = a.x - b.x;
		float diffZ = a.z - b.z;
		return Mathf.Sqrt( diffX * diffX + diffZ * diffZ );
	}

	public static float Dot( Vector2D lhs, Vector2D rhs )
	{
		return lhs.x * rhs.x + lhs.z * rhs.z;
	}

	public static Vector2D Lerp( Vector2D from, Vector2D to, float t )
	{
		// Because t is clamped, nothing is extrapolated: from (0,0) to (2,4) with t = 1.5 returns
		// (2,4).
		t = Mathf.Clamp01( t );
		return new Vector2D( from.x + ( to.x - from.x ) * t, from.z + ( to.z - from.z ) * t );
	}

	#region Static Properties

	public static Vector2D forward
	{
		get { return new Vector2D( 0, 1 ); }
	}

	public static Vector2D back
	{
		get { return new Vector2D( 0, -1 ); }
	}

	public static Vector2D right
	{
		get { return new Vector2D( 1, 0 ); }
	}

	public static Vector2D left
	{
		get { return new Vector2D( -1, 0 ); }
	}

	#endregion Static Properties

	public override string ToString()
	{
		// Each component is printed with one decimal place, e.g. (1.2, -3) prints as "(1.2,
		// -3.0)".
		return string.Format( "({0}, {1})", x.ToString( "0.0" ), z.ToString( "0.0" ) );
	}

	#region Operator Overloading

	// implicit conversions
	public static implicit operator Vector2D( Vector2 v2 ) { return new Vector2D( v2 ); }
	public static implicit operator Vector2D( Vector3 v3 ) { return new Vector2D( v3 ); }
	public static implicit operator Vector2( Vector2D v2D ) { return new Vector2( v2D.x, v2D.z ); }
	public static implicit operator Vector3( Vector2D v2D ) { return new Vector3( v2D.x, 0, v2D.z ); }

	// operations between two Vector2Ds
	public static Vector2D operator +( Vector2D a, Vector2D b ) { return new Vector2D( a.x + b.x, a.z + b.z ); }
	public static Vector2D operator -( Vector2D a, Vector2D b ) { return new Vector2D( a.x - b.x, a.z - b.z ); }
	/// <summary>
	/// This is a component-wise product, not a dot product: (1,2) * (3,4) = (3,8).
	/// </summary>
	public static Vector2D operator *( Vector2D a, Vector2D b ) { return new Vector2D( a.x * b.x, a.z * b.z ); }

	// operations with own type and a scalar
	public static Vector2D operator -( Vector2D a ) { return new Vector2D( -a.x, -a.z ); }
	public static Vector2D operator *( Vector2D a, float b ) { return new Vector2D( a.x * b, a.z * b ); }
	public static Vector2D operator *( float b, Vector2D a ) { return new Vector2D( a.x * b, a.z * b ); }

	// operation with a Vector3
	public static Vector3 operator +( Vector3 a, Vector2D b ) { return new Vector3( a.x + b.x, a.y, a.z + b.z ); }

	#endregion OperatorOverloading
}
