/// <summary>
/// Three transition phases; In is zero and default, followed by Out and Hold.
/// </summary>
public enum SMTransitionState {
	In,
	Out,
	Hold
}
