/*
 * Converts radius, polar angle and elevation, in radians, to a Unity vector with y up; radius 2
 * with both angles 0 gives (2, 0, 0).
 */
using UnityEngine;

public class SphericalCoordinates {

	public SphericalCoordinates() {
	}

	public SphericalCoordinates(float radius, float polar, float elevation)
	{
		Radius = radius;
		Polar = polar;
		Elevation = elevation;
	}

	public float Radius { get; set; }
	public float Polar { get; set; }
	public float Elevation { get; set; }

	public Vector3 GetCartesianCoordinates () {

		float a = Radius * Mathf.Cos(Elevation);
		
		return new Vector3 ( a * Mathf.Cos(Polar), Radius * Mathf.Sin(Elevation), a * Mathf.Sin (Polar));
	}
}
