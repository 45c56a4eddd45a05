/// <summary>
/// 立ち絵ID。スクリプトは番号で指定する (0 = 立ち絵なし)。
/// 名前は ポーズ_表情: TalkChara は最初の "_" より前のポーズごとに立ち絵を一つ持ち、
/// 同じポーズなら表情だけ差し替え、違うポーズならクロスフェードする。
/// </summary>
public enum CharaID
{
	EMPTY = 0,

	STAND_NORMAL,
	STAND_SMILE,

	SIDE_NORMAL,
	SIDE_SMILE,

	MAX_CHARA
}
