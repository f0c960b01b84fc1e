/// <summary>
/// Scrolls two texture layers on this object's material vertically, each at its own speed, every
/// fixed step. Each offset wraps back below 1, so 0.99 plus 0.033 becomes 0.023 rather than growing
/// without bound.
/// </summary>
[System.Serializable]
public class SeaScroller : UnityEngine.MonoBehaviour {
	public float scrollSpeed1;
	public float scrollSpeed2;
	private float offset1;
	private float offset2;

	public SeaScroller() {
		scrollSpeed1 = 1;
		scrollSpeed2 = 1;
	}

	public void FixedUpdate() {
		offset1 += 0.033f * scrollSpeed1;
		if (offset1 > 1)
			offset1 -= 1;
		offset2 += 0.033f * scrollSpeed2;
		if (offset2 > 1)
			offset2 -= 1;
		renderer.material.mainTextureOffset = new UnityEngine.Vector2(0f, offset1);
		renderer.material.SetTextureOffset("_Detail", new UnityEngine.Vector2(0f, offset2));
	}
}
