using System;

/// <summary>
/// Read-write progress store that holds the last and current level ids and a status per level and
/// per group, and reports whether anything has been played; ResetLastLevel clears the last level.
/// </summary>
public interface SMILevelProgress {

	[Obsolete ("Replaced by SetLevelStatus and GetLevelStatus with Scene Manager 1.4.0")]
	SMLevelStatus this[string levelId] { get; set; }

	string LastLevelId { get; set; }

	string CurrentLevelId { get; set; }

	bool HasPlayed { get; }

	void ResetLastLevel ();

	SMGroupStatus GetGroupStatus (string groupId);

	void SetGroupStatus (string groupId,SMGroupStatus groupStatus);

	SMLevelStatus GetLevelStatus (string levelId);

	void SetLevelStatus (string levelId,SMLevelStatus levelStatus);
}
