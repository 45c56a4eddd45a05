/// <summary>
/// Same four values in the same order as SMGroupStatus, so casts between them map matching names.
/// </summary>
public enum SMLevelStatus {
	New,
	Open,
	Visited,
	Done
}
