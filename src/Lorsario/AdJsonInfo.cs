using UnityEngine;

namespace Lorsario
{
	// AD JSON
	public class Adsinfo{
		public string imgurl;  //画像URL
		public string lnkurl;  //クリック時遷移URL
		public string lnklabel;//代替的な表示文言（画像がない場合などに利用）
	}
	
	//エラーStatus詳細
	public class Errinfo{
		public string apid;    //アドパスID
		public string imgtype; //広告画像の種別
	}
	
	//アドインフォ
	public class root{
		public Adsinfo adsinfo;
		public Errinfo errinfo;
		/// <summary>
		/// Only status 1 means the ad data can be used; the other fields are read only when it
		/// succeeded.
		/// </summary>
		public int status;     //結果種別 成功の場合status＝１
	}
}
