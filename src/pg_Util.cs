/*
 * Parses a color from text by keeping only digits, dots and commas, so minus signs and labels
 * vanish.
 */
using System.Linq;
using System;
using System.Globalization;
using UnityEngine;

public class pg_Util
{
	public static Color ColorWithString(string value)
	{
		string valid = "01234567890.,";

		value = new string( value.Where(c => valid.Contains(c)).ToArray() );
		string[] arr = value.Split(',');

		// Fewer than four comma-separated parts returns opaque magenta; "RGBA(0.5, 1, 0, 1)"
		// becomes "0.5,1,0,1".
		if (arr.Length < 4)
			return new Color(1f, 0f, 1f, 1f);
		else
			return new Color(float.Parse(arr[0], CultureInfo.InvariantCulture), float.Parse(arr[1], CultureInfo.InvariantCulture), float.Parse(arr[2], CultureInfo.InvariantCulture), float.Parse(arr[3], CultureInfo.InvariantCulture));
	}
}
