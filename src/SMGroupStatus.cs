/// <summary>
/// Four group states in the order New, Open, Visited, Done; New is zero and so the default.
/// </summary>
public enum SMGroupStatus {
	New,
	Open,
	Visited,
	Done
}
