using UnityEngine;

/**
 *	Custom Linq/Enumerable methods (that need to be hard coded for Unity 3.5.2)
 */
public static class PGExtensions
{
	/// <summary>
	/// Linear scan using Unity's == on each element; returns false for an empty array.
	/// </summary>
	public static bool Contains(this Transform[] t_arr, Transform t)
	{
		for(int i = 0; i < t_arr.Length; i++)
			if(t_arr[i] == t)
				return true;
		
		return false;
	}
}
