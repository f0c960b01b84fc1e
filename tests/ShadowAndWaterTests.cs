/*
 * Checks the car's ground shadow and the scrolling of the sea and waterfall textures in the race
 * level.
 */
using UnityEngine;
using Xunit;

public class ShadowAndWaterTests
{
	[Fact]
	public void TheShadowLiesOnTheGroundAndHidesBehindAWall()
	{
		Game.Fresh();
		Car car = Levels.Race();
		Transform shadow = car.transform.Find("shadow");
		car.transform.position = new Vector3(0, 1.5f, 0);
		Game.Frames(1);
		// With the car at height 1.5 over the ground, the shadow sits directly under it at height
		// 0.03.
		Assert.Equal(0.03f, shadow.position.y, 4);
		Assert.Equal(0, shadow.position.z, 4);
		Assert.True(shadow.GetComponent<MeshRenderer>().enabled);
		Assert.True(car.shadow_show);
		// A collider on layer 9 behind the car hides the shadow, while the same wall on layer 0 is
		// ignored.
		var wall = new GameObject("wall") { layer = 9 };
		wall.transform.position = new Vector3(0, 1.5f, -3.5f);
		wall.AddComponent<BoxCollider>().size = new Vector3(4, 4, 0.2f);
		Game.Frames(1);
		Assert.False(shadow.GetComponent<MeshRenderer>().enabled);
		Assert.False(car.shadow_show);
		wall.layer = 0;
		Game.Frames(1);
		Assert.True(car.shadow_show);
	}

	[Fact]
	public void SeaAndWaterfallOffsetsAdvanceAndWrap()
	{
		Game.Fresh();
		Levels.Race();
		Material sea = GameObject.Find("sea").GetComponent<Renderer>().material, fall = GameObject.Find("waterfall").GetComponent<Renderer>().material;
		Game.Frames(15);
		// The sea advances 0.033 per frame, its detail texture half that, and the waterfall 0.066.
		Assert.Equal(15 * 0.033f, sea.mainTextureOffset.y, 4);
		Assert.Equal(15 * 0.033f * 0.5f, sea.GetTextureOffset("_Detail").y, 4);
		Assert.Equal(15 * 0.066f, fall.mainTextureOffset.y, 4);
		Game.Frames(1);
		// Offsets wrap by subtracting 1. The waterfall at 16 × 0.066 = 1.056 becomes 0.056, and
		// the sea at 31 × 0.033 = 1.023 becomes 0.023.
		Assert.Equal(16 * 0.066f - 1, fall.mainTextureOffset.y, 4);
		Game.Frames(15);
		Assert.Equal(31 * 0.033f - 1, sea.mainTextureOffset.y, 4);
	}
}
