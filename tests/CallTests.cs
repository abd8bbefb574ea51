/*
 * Unit tests that call single game helpers directly: the object pool's hand-out and return, color
 * parsing from text, the transform-array Contains extension and the engine-version bridge, with
 * only the pool test building a level first.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class CallTests
{
	[Fact]
	public void ObjectPoolHandsOutPooledThenNewObjectsAndTakesThemBack()
	{
		Play.Level();
		ObjectPool pool = ObjectPool.instance;
		GameObject[] pooled = Enumerable.Range(0, 3).Select(n => pool.GetObjectForType("Shell", false)).ToArray();
		Assert.All(pooled, o => Assert.True(o.name == "Shell" && o.activeSelf && o.transform.parent == null));
		// With true as the second argument, an exhausted pool gives null; with false, it makes a
		// new object marked by the name suffix, as the next lines show.
		Assert.Null(pool.GetObjectForType("Shell", true));
		Assert.Null(pool.GetObjectForType("Rocket", false));
		GameObject extra = pool.GetObjectForType("Shell", false);
		Assert.Equal("Shell(Clone)_not_pooled", extra.name);

		pool.PoolObject(pooled[0]);
		pool.PoolObject(extra);
		Session.Frame();
		Assert.False(pooled[0].activeSelf);
		Assert.Same(pooled[0], pool.GetObjectForType("Shell", true));
		// The returned pooled object is only deactivated and handed out again, while the extra one
		// is destroyed, which the stub's bool conversion reports as false.
		Assert.False(extra);
	}

	[Fact]
	public void ColorWithStringParsesRgbaAndGivesMagentaForTooFewParts()
	{
		Color c = pg_Util.ColorWithString("RGBA(1, 0.5, 0, 1)");
		Assert.Equal(new[] { 1, 0.5f, 0, 1 }, new[] { c.r, c.g, c.b, c.a });
		c = pg_Util.ColorWithString("RGB(1, 0.5)");
		Assert.Equal(new[] { 1f, 0, 1, 1 }, new[] { c.r, c.g, c.b, c.a });

		CultureInfo culture = CultureInfo.CurrentCulture;
		// Under German culture the comma is the decimal separator, so this checks that parsing 0.5
		// does not follow the current culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try { c = pg_Util.ColorWithString("RGBA(1, 0.5, 0, 1)"); }
		finally { CultureInfo.CurrentCulture = culture; }
		Assert.Equal(0.5f, c.g);
	}

	[Fact]
	public void ContainsFindsATransformInAnArray()
	{
		Transform a = new GameObject("a").transform, b = new GameObject("b").transform;
		Assert.True(PGExtensions.Contains(new[] { b, a }, a));
		Assert.False(PGExtensions.Contains(new[] { b }, a));
		Assert.False(PGExtensions.Contains(new Transform[0], a));
	}

	[Fact]
	public void VersionBridgeGivesTheEnginesMajorVersionAndSetsActive()
	{
		GameObject go = new GameObject("go");
		Assert.Equal(4, pbVersionBridge.GetMajorVersion());
		Assert.False(pbVersionBridge.IsPro());
		Assert.True(pbVersionBridge.StaticBatchingEnabled(go));
		pbVersionBridge.SetActive(go, false);
		Assert.False(go.activeSelf);
		GameObjectExtensions.SetActive(go, true);
		Assert.True(go.activeSelf);
	}
}
