using UnityEngine;

/**
 *	\brief This class handles the slight differences in API between v4 and v5.
 */
public class pbVersionBridge
{
	#region  v5 +



	/**
	 * \brief The main version number.  For 4.4.2, would return 4.  For 5.0.0 returns 5.
	 */
	public static int GetMajorVersion() { return int.Parse(Application.unityVersion.Split('.')[0]); }

	/**
	 * \brief Check if the environment is Unity v5 Pro.
	 */
	public static bool IsPro()
	{
		// Always reports false here, so callers take the non-Pro path.
		return false;
	}

	/**
	 * \brief Check if the object has been statically batched.
	 */
	public static bool StaticBatchingEnabled(GameObject go)
	{
		// Reports true for any object, whether or not it was actually batched.
		return true;//Static batching in Unity Pro is indetermined.
	}

	public static void SetActive(GameObject go, bool isActive)
	{
		go.SetActive(isActive);
	}
	#endregion
}

/* Provides abstraction for editor versions.
 * Set the SetActive method depending on your version.
 * 
 * Unity v3
 * - obj.active = true;
 * 
 * Unity v4
 * - obj.SetActiveRecursively(true);
 * 
 * Unity v5
 * - obj.SetActive(true);
 */

public static class GameObjectExtensions
{
	public static void SetActive(this GameObject go, bool isActive)
	{
		go.SetActive(isActive);
	}
}
