/// <summary>
/// Six item box states; UNUSED is zero, so default-initialized fields hold it.
/// </summary>
public enum ItemBoxState {
	UNUSED,
	USE,
	CANNOT_USE_UPPER,
	OVERWRITE,
	INVALID,
	COLLECTION,
}
