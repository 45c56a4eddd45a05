// UnityEngine
using UnityEngine;

/**
 * MMChr Static Master Data Class
 */
public class KSStaticData : MonoBehaviour
{
	/**
	 * 女の子顔ファイル名
	 */
    public enum CHARA_TYPE {
        /// <summary>
        /// CHARA_TYPE values are the indexes into FACE_NAME_TABLE, so both must keep the same
        /// order. MMCHR_MAX equals the count, 14, and has no face name of its own.
        /// </summary>
        SLEEP_SR = 0,
        SLEEP_MR,
        SLEEP_NR,
        SLEEP_GR,
        SLEEP_WR,
        STAND_TR,
        STAND_UR,
        SLEEP_SL,
        SLEEP_ML,
        SLEEP_NL,
        SLEEP_GL,
        SLEEP_WL,
        STAND_TL,
        STAND_UL,
        MMCHR_MAX,
    };

    /// <summary>
    /// This holds one face sprite name per CHARA_TYPE value, in enum order. get_face_name reads it
    /// without checking, so only indexes 0 to 13 are valid and anything else throws
    /// IndexOutOfRangeException.
    /// </summary>
    private static string[] FACE_NAME_TABLE = {
        "ss_r_face",
        "sm_r_face",
        "sn_r_face",
        "sg_r_face",
        "sw_r_face",
        "t_r_face",
        "u_r_face",
        "ss_l_face",
        "sm_l_face",
        "sn_l_face",
        "sg_l_face",
        "sw_l_face",
        "t_l_face",
        "u_l_face",
    };

	/**
	 * 背景ファイル名
	 * 大文字小文字はファイル名に従わなければならない。
	 */
    public enum BG_TYPE {
        /// <summary>
        /// BG_TYPE positions double as indexes into both BG_NAME_TABLE and MINIGAME_BG_NAME_TABLE,
        /// so inserting or reordering an entry here means changing both tables at the same
        /// position. BG_TYPE_MAX comes out at 48, the number of names in each table.
        /// </summary>
        LAND_KN = 0,
        LAND_D,
        LAND_N,
        LAND_SD,
        
        CITY_N,
        CITY_D,
        CITY_MD,
        CITY_MN,
        CITY_SD,
        CITY_SN,
        
        ROOM_G,
        ROOM_D,
        ROOM_N,
        ROOM_M,

        ZOO_D,
        ZOO_N,
        ZOO_L,
        ZOOS,

        OBSER_SN,
        OBSER_SD,
        OBSER_PD,
        OBSER_PN,

        AQUA_K,
        AQUA_I,
        
        SHRINE_PN,
        SHRINE_PD,
        SHRINE_SN,
        SHRINE_SD,
        
        SHOP_M,
        SHOP_D,
        SHOP_N,
        SHOP_S,
        SHOP_A,
        
        PARK_GD,
        PARK_GN,
        PARK_BN,
        PARK_BD,
        PARK_DR,
        
        RIVER_D,
        RIVER_N,
        
        CAFE_D,
        CAFE_N,
        CAFE_I,
        
        CINEMA_E,
        CINEMA_I,
        
        SEA_R,
        SEA_D,
        SEA_N,
        
        BG_TYPE_MAX,
    };
    
    /// <summary>
    /// The 48 entries line up one to one with BG_TYPE. For example, BG_TYPE.ZOO_D is 14 and maps to
    /// the fifteenth name. It is read through get_bg_name after clamping.
    /// </summary>
    public static string[] BG_NAME_TABLE = {
        "land_kn",
        "land_d",
        "land_n",
        "land_sd",
        
        "city_n",
        "city_d",
        "city_md",
        "city_mn",
        "city_sd",
        "city_sn",
        
        "room_g",
        "room_d",
        "room_n",
        "room_m",

        "zoo_d",
        "zoo_n",
        "zoo_l",
        "zoos",

        "obser_sn",
        "obser_sd",
        "obser_pd",
        "obser_pn",

        "aqua_k",
        "aqua_i",
        
        "shrine_pn",
        "shrine_pd",
        "shrine_sn",
        "shrine_sd",
        
        "shop_m",
        "shop_d",
        "shop_n",
        "shop_s",
        "shop_a",
        
        "park_gd",
        "park_gn",
        "park_bn",
        "park_bd",
        "park_dr",
        
        "river_d",
        "river_n",
        
        "cafe_d",
        "cafe_n",
        "cafe_i",
        
        "cinema_e",
        "cinema_i",
        
        "sea_r",
        "sea_d",
        "sea_n",
    };
    /// <summary>
    /// This has the same order and length as BG_NAME_TABLE, 48 entries, and is read through
    /// get_minigame_bg_name. The trailing numbers on each line are comments only and do not follow
    /// the array position.
    /// </summary>
    public static string[] MINIGAME_BG_NAME_TABLE = {
        "_mg_land_kn",		// 1
        "mg_land_d",	 	// 2
        "mg_land_n",	 	// 3
        "mg_land_sd",	 	// 4
        
        "mg_city_n",	 	// 5
        "mg_city_d",	 	// 6
        "_mg_city_md",	 	// 12
        "_mg_city_mn",	 	// 7
        "mg_city_sd",	 	// 8
        "mg_city_sn",	 	// 9
        
        "_mg_room_g",	 	// 13
        "mg_room_d",	 	// 10
        "mg_room_n",	 	// 11
        "mg_room_m",	 	// 12

        "mg_zoo_d",		 	// 14
        "_mg_zoo_n",	 	// 15
        "mg_zoo_l",		 	// 16
        "mg_zoo_s",		 	// 17

        "_mg_obser_sn",	 	// 18
        "_mg_obser_sd",	 	// 19
        "mg_obser_pd",	 	// 20
        "mg_obser_pn",	 	// 21

        "_mg_aqua_k",	 	// 22
        "mg_aqua_i",	 	// 23
        
        "mg_shrine_pn",	 	// 24
        "mg_shrine_pd",	 	// 25
        "mg_shrine_sn",	 	// 26
        "mg_shrine_sd",	 	// 27
        
        "_mg_shop_m",	 	// 30
        "mg_shop_d",	 	// 28
        "mg_shop_n",	 	// 29
        "_mg_shop_s",		// 31
        "_mg_shop_a",		// 32
        
        "mg_park_gd",		// 33
        "mg_park_gn",		// 34
        "mg_park_bn",		// 35
        "mg_park_bd",		// 36
        "_mg_park_dr",		// 37
        
        "mg_river_d",		// 38
        "mg_river_n",		// 39
        
        "mg_cafe_d",		// 40
        "mg_cafe_n",		// 41
        "mg_cafe_i",		// 42
        
        "_mg_cinema_e",		// 43
        "mg_cinema_i",		// 44
        
        "_mg_sea_r",
        "mg_sea_d",
        "mg_sea_n",
    };
 
	/**
	 * MaxFriendshipTable
	 */
	private static int[] FRIENDSHIP_MAX_TABLE = { 
		3000,	//						第1章		ダミー
		5000,	//step2	約170000あり	第2章 		2
		7500,	//        約160000あり	第3章		  5
		10000,	//step1	約150000あり	第4章 		3
		12500,	//        約140000あり	第5章 		  8
		15000,	//        約130000あり	第6章 		  6
		20000,	//step3	約110000あり	第7章 		1
		24000,	//        約100000あり	第8章 		  9
		28000,	//        約 90000あり	第9章  	 4
		33000,	//        約 80000あり	第10章 		  14
		38000,	//        約 70000あり	第11章 		  10
		45000,	//        約 60000あり	第12章 		  13
		53000,	//        約 60000あり	第13章 		  11
		62000,	//        約 40000あり	第14章 		  12
		80000	//        約 30000あり	第15章 		  7	
	 } ;
	 
	 
	// 故事クリアのボーナスで得られる
	public static int[] EPISODE_CLEAR_BONUS = { 	// 00-14 
												0,	// 1:0
												1,	// 1 1
												1,	// 9 2
												1,	// 2 3
												1,	// 10 4
												1,	// 3 5
												1,	// 11 6
												1,	// 4 7
												1,	// 12 8
												1,	// 5 9
												1,	// 13 10
												1,	// 6 11
												1,	// 14 12
												1,	// 7 13
												1}; // 8 14
	
	void Start () {
	}

	void Update () {
	}

	/// <summary>
	/// There is no bounds check here; FACE_NAME_TABLE gives the valid range.
	/// </summary>
	public static string get_face_name( int index ) { return FACE_NAME_TABLE[ index ]; }
		
	/**
	 * 故事ごとの羁绊最大値取得
	 * @return the         羁绊最大値
	 * @param  index       Index
	 */
	public static int get_story_friendship_max( int index ) { return FRIENDSHIP_MAX_TABLE[ index ]; }
	
	/**
	 * 背景ファイルネーム取得
	 * @return the         背景ファイルネーム
	 * @param  index       背景インデックス
	 */
	public static string get_bg_name( int index ) {
		if( index < 0 ) index = 0;
		// This clamps into 0 to 47, since BG_TYPE_MAX is 48. An index of 47 or more returns the
		// last entry and a negative one returns the first. For example, 60 reads index 47 and -3
		// reads index 0.
		if( index >= (int)BG_TYPE.BG_TYPE_MAX - 1 ) index = (int)BG_TYPE.BG_TYPE_MAX - 1 ;
		return BG_NAME_TABLE[ index ];
	}
	/**
	 * 背景ファイルネーム取得　ミニゲーム用
	 * @return the         背景ファイルネーム
	 * @param  index       背景インデックス
	 */
	public static string get_minigame_bg_name( int index ) {
		if( index < 0 ) index = 0;
		// This is the same clamp as get_bg_name, so MINIGAME_BG_NAME_TABLE must keep at least 48
		// entries for index 47 to exist.
		if( index >= (int)BG_TYPE.BG_TYPE_MAX - 1 ) index = (int)BG_TYPE.BG_TYPE_MAX - 1 ;
		return MINIGAME_BG_NAME_TABLE[ index ];
	}
 	/**
	 * 故事タイトル取得
	 * @return the         故事タイトル
	 * @param  index       故事インデックス
	 */
	public static string get_story_title( int index ) { return STORY_TITLE_NAME_TABLE[ index ]; }
	/// <summary>
	/// Unlike the background getters there is no clamp; with 15 titles, only indexes 0 to 14 work.
	/// InfoWndMain.CallepisodeClear passes its episodeCount straight here.
	/// </summary>
	public static string get_story_title_sub( int index ) { return STORY_TITLE_NAME_TABLE_SUB[ index ]; }
	
	/// <summary>
	/// These are the full titles with the chapter prefix, 15 entries, with index 0 for chapter 1.
	/// get_story_title reads this table without checking.
	/// </summary>
	private static string[] STORY_TITLE_NAME_TABLE = { 
		"第1章「也许是个可爱的人」",		// 第１話(あおば)「也许是个可爱的人」
		"第2章「有些寂寞的归路」",	// 第２話(あかね)「それぞれの帰路」
		"第3章「喜欢我的理由」",		// 第３話(あはぎ)「好きなわけは」
		"第4章「发热是谁的错？」",	// 第４話(あさと)「熱病のはどっち？」
		"第5章「约定与膝枕」",		// 第５話(あさひ)「約束と膝枕」
		"第6章「…谢谢」",			// 第６話(あかね)「ありがとう、」
		"第7章「快速接近家中约会」",	// 第７話(あはぎ)「がん拡大お家デート」
		"第8章「我的心情」",			// 第８話(あさと)「わたしの気持ち」
		"第9章「一辈子不想见的男人」",// 第９話(あさひ)「一生会いたくはない男」
		"第10章「错过的思念」",		// 第10話(あかね)「すれ違った想い」
		"第11章「直率的勇气」",		// 第11話(あはぎ)「素直な勇気」
		"第12章「对不起，谢谢你」",	// 第12話(あさと)「ごめん、ありがとう」
		"第13章「有他的每一天」",		// 第13話(あすひ)「彼がいた一日」
		"第14章「想多在一起」",	// 第14話(全体)「もっと一緒に」
		"第15章「无法相信的告白」"	// 第15話(あはぎ)「信じられない激白」
	};

	/// <summary>
	/// These are the same 15 titles without the chapter prefix. They are kept in the same order as
	/// STORY_TITLE_NAME_TABLE, so one index gives matching strings from both tables.
	/// </summary>
	private static string[] STORY_TITLE_NAME_TABLE_SUB = { 
		"也许是个可爱的人",		// 第１話(あおば)「也许是个可爱的人」
		"有些寂寞的归路",	// 第２話(あかね)「それぞれの帰路」
		"喜欢我的理由",		// 第３話(あはぎ)「好きなわけは」
		"发热是谁的错？",	// 第４話(あさと)「熱病のはどっち？」
		"约定与膝枕",		// 第５話(あさひ)「約束と膝枕」
		"…谢谢",			// 第６話(あかね)「ありがとう、」
		"快速接近家中约会",	// 第７話(あはぎ)「がん拡大お家デート」
		"我的心情",			// 第８話(あさと)「わたしの気持ち」
		"一辈子不想见的男人",// 第９話(あさひ)「一生会いたくはない男」
		"错过的思念",		// 第10話(あかね)「すれ違った想い」
		"直率的勇气",		// 第11話(あはぎ)「素直な勇気」
		"对不起，谢谢你",	// 第12話(あさと)「ごめん、ありがとう」
		"有他的每一天",		// 第13話(あすひ)「彼がいた一日」
		"想多在一起",	// 第14話(全体)「もっと一緒に」
		"无法相信的告白"	// 第15話(あはぎ)「信じられない激白」
	};
	
	
	/// <summary>
	/// There are 75 entries in 15 groups of five, and each group repeats one sprite name. Any index
	/// from 5n to 5n+4 therefore yields the same name; for example, indexes 5 through 9 all give
	/// the second group's name.
	/// </summary>
	private static string[] ITEM_SPRITE_NAME_TABLE = {
		"Col_101" , "Col_101" , "Col_101" , "Col_101" , "Col_101" ,	// 常驻模式.
		"Col_201" , "Col_201" , "Col_201" , "Col_201" , "Col_201" ,	// 朝人模式.
		"Col_301" , "Col_301" , "Col_301" , "Col_301" , "Col_301" ,	// 运动模式.
		"Col_401" , "Col_401" , "Col_401" , "Col_401" , "Col_401" ,	// 学校模式.
		"Col_501" , "Col_501" , "Col_501" , "Col_501" , "Col_501" ,	// 女仆模式.
		"Col_601" , "Col_601" , "Col_601" , "Col_601" , "Col_601" ,	// 游猎模式.
		"Col_701" , "Col_701" , "Col_701" , "Col_701" , "Col_701" ,	// 水手模式.
		"Col_801" , "Col_801" , "Col_801" , "Col_801" , "Col_801" ,	// 童话模式.
		"Col_901" , "Col_901" , "Col_901" , "Col_901" , "Col_901" ,	// 女王模式.
		"Col_1001" , "Col_1001" , "Col_1001" , "Col_1001" , "Col_1001" ,	// 死忠模式.
		"Col_1101" , "Col_1101" , "Col_1101" , "Col_1101" , "Col_1101" ,	// 狂欢模式.
		"Col_1201" , "Col_1201" , "Col_1201" , "Col_1201" , "Col_1201" ,	// 和服模式.
		"Col_1301" , "Col_1301" , "Col_1301" , "Col_1301" , "Col_1301" ,	// 巫女模式.
		"Col_1401" , "Col_1401" , "Col_1401" , "Col_1401" , "Col_1401" ,	// 搜查模式.
		"Col_1501" , "Col_1501" , "Col_1501" , "Col_1501" , "Col_1501" ,	// 无我模式.
	};
	
	/// <summary>
	/// The index is not checked, so only 0 to 74 are valid.
	/// </summary>
	public static string get_item_spirte_name( int index ) { return ITEM_SPRITE_NAME_TABLE[ index ]; }

	/**
	 * ボーナスの取得
	 * @param  index   インデックス
	 */
	public static int get_episode_clear_bonus( int index ) {
		// This returns 0 only for index 0 and 1 for indexes 1 to 14; larger indexes throw.
		// CallepisodeClear uses the result to choose between item1 and item2.
		return EPISODE_CLEAR_BONUS[ index ];
	}

	/**
	 * チュートリアル用マイページ１初期値.
	 */
	public static void set_tutorial_start_param_mypage1() {
		Debug.Log("xxxxx set_tutorial_start_param_mypage1");
		// Every field below is set to a fixed value rather than adjusted, so a repeated call gives
		// the same state. It zeroes the hearts' neighbour counters, the first sub-episode flag,
		// collection slots 0 to 4 and the six item counters.
		GameMgrSingleton<GameMgr>.Instance.gameData.heartCount	   = 6 ;
        GameMgrSingleton<GameMgr>.Instance.gameData.starCount	   = 0 ;

		GameMgrSingleton<GameMgr>.Instance.gameData.tutorialFlag   = TutorialID.TUTORIAL_MYPAGE_01;		// チュートリアルフラグタイトルへ.
		GameMgrSingleton<GameMgr>.Instance.gameData.friendshipNowCount	= 0;
		// LF_subepisode[0]  故事のクリアフラグ.
		GameMgrSingleton<GameMgr>.Instance.gameData.LF_subepisode[0]      = 0;
		
		// イラスト.
		GameMgrSingleton<GameMgr>.Instance.gameData.collectionList[0]	= 0 ;
		GameMgrSingleton<GameMgr>.Instance.gameData.collectionList[1]	= 0 ;
		GameMgrSingleton<GameMgr>.Instance.gameData.collectionList[2]	= 0 ;
		GameMgrSingleton<GameMgr>.Instance.gameData.collectionList[3]	= 0 ;
		GameMgrSingleton<GameMgr>.Instance.gameData.collectionList[4]	= 0 ;

		// アイテム.
		GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.FRIEND_UP_FREE ]	   = 0 ;	// 無料羁绊アイテム2倍アップ.
        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.FRIEND_UP_PAY ]    = 0 ;	// 有料羁绊アイテム2倍アップ.

        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.DROP_UP_ITEM_FREE ]= 0 ;	// 無料ドロップment	2倍アップ.
        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.DROP_UP_ITEM_PAY ] = 0 ;	// 有料ドロップment	2倍アップ.

        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.DROP_UP_COLLECTION ] = 0 ;	// ドロップイラスト2倍アップ.
        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.SPECIAL_ITEM ]       = 0 ;	// ジョーカーロック開放アイテム.
	}
	
	/**
	 * チュートリアル用マイページ2初期値.
	 */
	public static void set_tutorial_start_param_mypage2() {
		Debug.Log("xxxxx set_tutorial_start_param_mypage2");
		// This runs first so the lines below can override its values. mypage3 and mypage4 rely on
		// that order when they write LF_subepisode[0] afterwards.
		KSStaticData.set_tutorial_clear_param_minigame();
		
		// heartCount drops by one per tutorial page: 6, 5, 4 and 3 for pages 1 to 4. starCount
		// stays 0 until page 4.
		GameMgrSingleton<GameMgr>.Instance.gameData.heartCount	   = 5 ;
        GameMgrSingleton<GameMgr>.Instance.gameData.starCount	   = 0 ;

		GameMgrSingleton<GameMgr>.Instance.gameData.tutorialFlag   = TutorialID.TUTORIAL_MYPAGE_02;		// チュートリアルフラグタイトルへ.
		
		// アイテム.
		GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.FRIEND_UP_FREE ]	   = 1 ;	// 無料羁绊アイテム2倍アップ.
        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.FRIEND_UP_PAY ]    = 0 ;	// 有料羁绊アイテム2倍アップ.

        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.DROP_UP_ITEM_FREE ]= 2 ;	// 無料ドロップment	2倍アップ.
        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.DROP_UP_ITEM_PAY ] = 0 ;	// 有料ドロップment	2倍アップ.

        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.DROP_UP_COLLECTION ] = 0 ;	// ドロップイラスト2倍アップ.
        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.SPECIAL_ITEM ]       = 0 ;	// ジョーカーロック開放アイテム.
	}
	
	/**
	 * チュートリアル用マイページ3初期値.
	 */
	public static void set_tutorial_start_param_mypage3() {
		Debug.Log("xxxxx set_tutorial_start_param_mypage3");
		KSStaticData.set_tutorial_clear_param_minigame();
		
		GameMgrSingleton<GameMgr>.Instance.gameData.heartCount	   = 4 ;
        GameMgrSingleton<GameMgr>.Instance.gameData.starCount	   = 0 ;
		
		// 故事3章　三つエピソードを入れて、サブのトップエピソードにいれる.
		GameMgrSingleton<GameMgr>.Instance.gameData.LF_episode[0] = 3;	// 第３話file入れる.
		// This writes the same 1 that set_tutorial_clear_param_minigame already stored.
		// LF_episode[0] is 3 here and 4 on page 4.
		GameMgrSingleton<GameMgr>.Instance.gameData.LF_subepisode[0]   = 1;

		GameMgrSingleton<GameMgr>.Instance.gameData.tutorialFlag   = TutorialID.TUTORIAL_MYPAGE_03;		// チュートリアルフラグタイトルへ.
		
		// アイテム.
		GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.FRIEND_UP_FREE ]	   = 1 ;	// 無料羁绊アイテム2倍アップ.
        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.FRIEND_UP_PAY ]    = 0 ;	// 有料羁绊アイテム2倍アップ.

        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.DROP_UP_ITEM_FREE ]= 2 ;	// 無料ドロップment	2倍アップ.
        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.DROP_UP_ITEM_PAY ] = 0 ;	// 有料ドロップment	2倍アップ.

        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.DROP_UP_COLLECTION ] = 0 ;	// ドロップイラスト2倍アップ.
        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.SPECIAL_ITEM ]       = 0 ;	// ジョーカーロック開放アイテム.
	}
	
	/**
	 * チュートリアル用マイページ4初期値.
	 */
	public static void set_tutorial_start_param_mypage4() {
		Debug.Log("xxxxx set_tutorial_start_param_mypage4");
		KSStaticData.set_tutorial_clear_param_minigame();
		
		GameMgrSingleton<GameMgr>.Instance.gameData.heartCount	   = 3 ;
        // This is the only tutorial page that starts with a star.
        GameMgrSingleton<GameMgr>.Instance.gameData.starCount	   = 1 ;
		
		// 故事4章　三つエピソードを入れて、サブのトップエピソードにいれる.
		GameMgrSingleton<GameMgr>.Instance.gameData.LF_episode[0]      = 4;
		// This must stay after the set_tutorial_clear_param_minigame call above, which sets
		// LF_subepisode[0] to 1; here it becomes 2.
		GameMgrSingleton<GameMgr>.Instance.gameData.LF_subepisode[0]   = 2;

		GameMgrSingleton<GameMgr>.Instance.gameData.tutorialFlag   = TutorialID.TUTORIAL_MYPAGE_04;		// チュートリアルフラグタイトルへ.
		
		// アイテム.
		GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.FRIEND_UP_FREE ]	   = 1 ;	// 無料羁绊アイテム2倍アップ.
        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.FRIEND_UP_PAY ]    = 0 ;	// 有料羁绊アイテム2倍アップ.

        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.DROP_UP_ITEM_FREE ]= 2 ;	// 無料ドロップment	2倍アップ.
        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.DROP_UP_ITEM_PAY ] = 0 ;	// 有料ドロップment	2倍アップ.

        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.DROP_UP_COLLECTION ] = 0 ;	// ドロップイラスト2倍アップ.
        GameMgrSingleton<GameMgr>.Instance.gameData.itemList[ (int)ItemID.SPECIAL_ITEM ]       = 0 ;	// ジョーカーロック開放アイテム.
	}

	/**
	 * チュートリアルミニゲームクリアパラメータ.
	 */
	public static void set_tutorial_clear_param_minigame() {
		Debug.Log("xxxxx set_tutorial_clear_param_minigame");
		// This marks the first sub-episode slot and collection slots 0 to 4 as 1.
		// set_tutorial_start_param_mypage1 sets the same fields back to 0.
		GameMgrSingleton<GameMgr>.Instance.gameData.LF_subepisode[0]          = 1 ;	// 一つまでクリア.
		GameMgrSingleton<GameMgr>.Instance.gameData.collectionList[0]		  = 1 ;	// クリア済
		GameMgrSingleton<GameMgr>.Instance.gameData.collectionList[1]		  = 1 ;	// クリア済
		GameMgrSingleton<GameMgr>.Instance.gameData.collectionList[2]		  = 1 ;	// クリア済
		GameMgrSingleton<GameMgr>.Instance.gameData.collectionList[3]		  = 1 ;	// クリア済
		GameMgrSingleton<GameMgr>.Instance.gameData.collectionList[4]		  = 1 ;	// クリア済
	}
	
	/**
	 * チュートリアルマイページクリアパラメータ.
	 */
	public static void set_tutorial_clear_param_mypage() {
		Debug.Log("xxxxx set_tutorial_clear_param_mypage");
		// This increments rather than sets, so each call adds one star; calling it twice for one
		// tutorial page gives two.
		GameMgrSingleton<GameMgr>.Instance.gameData.starCount++ ;
	}

	/**
	 * エロメッセージ使用可能かどうか.
	 */
	public static bool check_comm_enable() {
		// The flag is compared by its integer value, so only flags valued 13 or more return true;
		// 12 gives false. Reordering or renumbering TutorialID values changes which tutorial
		// stages pass.
		if( (int)GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag() > 12 ){
			return true;
		}
		
		// トリリー3章が開始される前から使えません.
		return false;
	}
	
}
