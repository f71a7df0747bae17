/// <summary>
/// Behavior kinds numbered implicitly from JumpStep 0, so inserting or reordering a member shifts
/// the integer value of every member after it.
/// </summary>
public enum BehaviorType
{
	JumpStep,
	HandPoint,
	ShowMsg,
	EnableButton,
	HideHand,
	EnableMapInput,
	EnableMask,
	RefreshFinder,
	SetUnlockLevel,
	CleanCurrentBuildingId,
	HandDragMotion,
	FocusCreationCamera,
	DisableCreationMapMove,
	QuitGuide,
	SetBuildingInGuideMode,
	ResortCreationMask,
	UnitShopSlideAndBack,
	WriteDoneFlag,
	TakebackDialog,
	ClearDefence,
	DisableDragPannel,
	SetGuidePVPMatchMode,
	MatchBattlePause,
	PhaseOneEnd,
	ResetPreviewSelect,
	RunScript,
	ClearPVPSelect,
	ResortCreationMaskBack,
}
