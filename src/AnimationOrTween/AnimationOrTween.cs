/*
 * Enumerations for what triggers an animation or tween, which direction it plays, whether its
 * object is enabled before play, and whether it is disabled afterward.
 */
namespace AnimationOrTween
{
	public enum DisableCondition
	{
		/// <summary>
		/// Values -1, 0 and 1 mirror Direction's signs for Reverse, Toggle and Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	};
}
