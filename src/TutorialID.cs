/// <summary>
/// MAX_TUTORIAL equals the step count, 16; the aliases after it carry explicit values so that it
/// stays so. The order follows the first-play sequence, so reordering changes which step a saved
/// value means.
/// </summary>
public enum TutorialID{
/*00*/TUTORIAL_LOADING,
/*01*/TUTORIAL_TITLE,
/*02*/TUTORIAL_REGIST,//登録
/*03*/TUTORIAL_PROLOGUE,
/*04*/TUTORIAL_MYPAGE_01,
/*05*/TUTORIAL_DATE_01,
/*06*/TUTORIAL_MINIGAME,
/*07*/TUTORIAL_DATE_02,//デートミス
/*08*/TUTORIAL_MYPAGE_02,
/*09*/TUTORIAL_EPISODE,
/*10*/TUTORIAL_MYPAGE_03,
/*11*/TUTORIAL_SUB,
/*12*/TUTORIAL_MYPAGE_04,
/*13*/TUTORIAL_EPISODE_02,
/*14*/TUTORIAL_SKINSHIP,
/*15*/TUTORIAL_END,
/*16*/MAX_TUTORIAL,//チュートリアルの数数
/*04*/TUTORIAL_STORY01_04 = TUTORIAL_MYPAGE_01,//別名
/*13*/TUTORIAL_STORY04_12 = TUTORIAL_EPISODE_02,//別名
}
