/*
 * Maps a SoundGroupID to its GameSoundIDs purely by enum names: each group name gives one or more
 * name prefixes, and every GameSoundID whose name matches one is returned. Every sound uses bundle
 * 0, because SoundAssetBundleID is a zero-filled array sized to the largest GameSoundID value plus
 * one.
 */
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// 音声情報 (グループの中身・アセットバンドル番号・バンドル内の名前)
/// </summary>
public class GameSoundInfo
{
	//音声ごとのアセットバンドル番号 (バンドルは1つ: すべて0)
	public static int[] SoundAssetBundleID = new int[Enum.GetValues(typeof(GameSoundID)).Cast<int>().Max() + 1];

	//番号付きグループ名の頭 → 音声名の頭 (EPISODE_01 → EP1_)
	private static Dictionary<string, string> NUMBERED_HEAD = new Dictionary<string, string>{
		{ "EPISODE", "EP" }, { "SUBSTORY", "SB" }, { "SKINSHIP", "S_EP" }, { "ENDING", "ED" },
	};

	/// <summary>
	/// グループの音声を名前の対応から求める (対応のないグループは空)
	/// </summary>
	public GameSoundID[] GetGroup(SoundGroupID groupID)
	{
		string name = groupID.ToString();
		// The last underscore splits off the number of a numbered group, so EPISODE_01 gives the
		// head EPISODE and the number 01.
		int sep = name.LastIndexOf('_');
		string[] heads;
		if (name.StartsWith("BGM_", StringComparison.Ordinal))
		{
			heads = new string[]{ name + "_" };
		}
		else if (name == "COMMON")
		{
			heads = new string[]{ "SE_", "JG_", "HS_" };
		}
		else if (name == "PROLOGUE")
		{
			heads = new string[]{ "PR_" };
		}
		else if (name == "TUTORIAL_DATE")
		{
			heads = new string[]{ "DATE_" };
		}
		else if (sep > 0 && NUMBERED_HEAD.ContainsKey(name.Substring(0, sep)))
		{
			// int.Parse drops leading zeros, so EPISODE_01 becomes EP1_ and SKINSHIP_12 becomes
			// S_EP12_.
			heads = new string[]{ NUMBERED_HEAD[name.Substring(0, sep)] + int.Parse(name.Substring(sep + 1)) + "_" };
		}
		else
		{
			return new GameSoundID[0];
		}
		//名前に "_" を足して比べる (BGM_006 は BGM_006 だけ、EP1_ は EP10_ を含まない)
		return Enum.GetValues(typeof(GameSoundID)).Cast<GameSoundID>()
			.Where(id => heads.Any(h => (id + "_").StartsWith(h, StringComparison.Ordinal))).ToArray();
	}

	/// <summary>
	/// バンドル内のアセット名 (音声ID名)
	/// </summary>
	public string GetPath(GameSoundID id)
	{
		return id.ToString();
	}
}
