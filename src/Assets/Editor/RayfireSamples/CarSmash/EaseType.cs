/// <summary>
/// Serializable enum listing four ease options: None, In, Out and InOut.
/// </summary>
[System.Serializable]
public enum EaseType {
	None,
	In,
	Out,
	InOut,
}
