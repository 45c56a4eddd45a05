/*
 * Builds the talk scene's start and end captions once, in static initializers, from spot names and
 * story titles held in other classes. Each array is indexed by the value the talk code uses:
 * location for dates, storyCount for episodes and side stories, endingType for endings. Static
 * fields initialize in textual order, so PLACE, STORY and SUB must stay above the arrays built
 * from them.
 */
using System.Linq;

// 会話シーンの開始・終了メッセージ
public class TalkMessage
{
	// 場所名 (LocationID 順: SPOT_NAME の 0 は空き)
	private static string[] PLACE = MyPageStateControl.SPOT_NAME.Skip(1).ToArray();

	/// <summary>
	/// Indices 0 to 14 are passed straight to the title getters, giving 15 entries.
	/// </summary>
	private static string[] STORY = Enumerable.Range(0, 15).Select(KSStaticData.get_story_title).ToArray();
	private static string[] SUB = Enumerable.Range(0, 15).Select(i => "番外「" + KSStaticData.get_story_title_sub(i) + "」").ToArray();

	// デート (location 順)
	public static string[] BEGIN_MESSAGE_DATE = PLACE.Select(s => "在" + s + "约会").ToArray();
	public static string[] END_MESSAGE_DATE = PLACE.Select(s => s + "约会成功！").ToArray();
	public static string[] MISS_MESSAGE_DATE = PLACE.Select(s => s + "约会失败…").ToArray();

	// エピソード (storyCount 順)
	public static string[] BEGIN_MESSAGE_EPISODE = STORY;
	public static string[] END_MESSAGE_EPISODE = STORY.Select(s => s + " 完").ToArray();

	// サブストーリー
	public static string[] BEGIN_MESSAGE_SUB = SUB;
	public static string[] END_MESSAGE_SUB = SUB.Select(s => s + " 完").ToArray();

	// エンディング (endingType 順)
	public static string[] BEGIN_MESSAGE_ENDING = { "结局1", "结局2", "结局3" };
	public static string[] END_MESSAGE_ENDING = BEGIN_MESSAGE_ENDING.Select(s => s + " 完").ToArray();

	public static string BEGIN_MESSAGE_PROLOGUE = "序章";
	public static string END_MESSAGE_PROLOGUE = "序章 完";

	// チュートリアル(記念日)
	public static string BEGIN_MESSAGE_TL = "纪念日约会";
	public static string END_MESSAGE_TL = "纪念日约会成功！";

	// 分岐の選択肢 (0:上 1:下)
	public static string[] EPISODE_10_SELECT_MES = { "进入结局", "继续故事" };
	public static string[] EPISODE_13_SELECT_MES = { "进入结局", "继续故事" };
	public static string[] EPISODE_15_SELECT_MES = { "结局1", "结局3" };
}
