/*
 * Holds a rotation as three angles, with a copy, exact value equality, and a hash that mixes all
 * three.
 */
using System;
namespace ImageProcessing
{
	/// <summary>
	/// Rotation about the x, y and z axis in degrees.
	/// </summary>
	public class Rotation3D : ICloneable
	{
		public double X;

		public double Y;

		public double Z;

		public Rotation3D()
		{
		}

		public Rotation3D(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public object Clone()
		{
			return new Rotation3D(X, Y, Z);
		}

		public override bool Equals(object obj)
		{
			Rotation3D other = obj as Rotation3D;
			return other != null && other.X == X && other.Y == Y && other.Z == Z;
		}

		public override int GetHashCode()
		{
			// Multiplying by 31 and 97 keeps swapped axes apart, since a plain XOR would hash (1,
			// 2, 3) and (2, 1, 3) alike. The products wrap silently in C#'s default unchecked
			// context.
			return X.GetHashCode() ^ (Y.GetHashCode() * 31) ^ (Z.GetHashCode() * 97);
		}

		public override string ToString()
		{
			return "(" + X + ", " + Y + ", " + Z + ")";
		}
	}
}
