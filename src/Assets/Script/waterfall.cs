/// <summary>
/// Scrolls the material's main texture vertically each fixed step, wrapping the offset back below
/// 1.
/// </summary>
[System.Serializable]
public class waterfall : UnityEngine.MonoBehaviour {
	public float scrollSpeed;
	private float offset;

	public waterfall() => scrollSpeed = 1;

	public void FixedUpdate() {
		offset += 0.033f * scrollSpeed;
		if (offset > 1)
			offset -= 1;
		renderer.material.mainTextureOffset = new UnityEngine.Vector2(0f, offset);
	}
}
