/// <summary>
/// Read-only contract that exposes the names of levels, groups and screens and the screens to start
/// from, and that looks up the levels of a group, the group of a level, and whether an id exists.
/// </summary>
public interface SMIConfigurationAdapter {

	string Name{ get;}

	string[] Levels{ get;}

	string[] Groups{ get;}

	string[] Screens{ get;}

	string FirstScreen{ get;}

	string FirstScreenAfterLastLevel{ get;}

	SMWorkflowActionType ActionAfterGroup{ get;}

	string FirstScreenAfterGroup{ get;}

	string[] GetLevelsInGroup (string groupId);

	string GetGroupOfLevel (string levelId);

	bool LevelExists (string levelId);

	bool GroupExists (string groupId);
}
