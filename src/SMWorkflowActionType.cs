/// <summary>
/// Two workflow actions; LoadNextLevel is zero, so it is the default value.
/// </summary>
public enum SMWorkflowActionType {
	LoadNextLevel,
	LoadScreen
}
