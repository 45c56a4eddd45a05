// Stand-in for the iMobile ad SDK: keeps each ad view it is asked to create (no network, nothing shown).
// Views[id] is the view with that id; a host or test reads them there.
using System.Collections.Generic;

public static class iMobile
{
	public class View
	{
		public string kind;
		public int x, y, w, h;
		public bool visible;
	}

	public static List<View> Views = new List<View>();

	static int Create (string kind, int x, int y, int w, int h) {
		Views.Add(new View { kind = kind, x = x, y = y, w = w, h = h, visible = true });
		return Views.Count - 1;
	}

	// バナーは320x50
	public static int createIMobileAdView_iOS (int publisherId, int mediaId, int spotId, int x, int y, bool testMode) {
		return Create("banner_iOS", x, y, 320, 50);
	}

	public static int createIMobileAdIconView_iOS (int publisherId, int mediaId, int spotId, int x, int y, int w, int h, iMobileIconParams_iOS param, bool testMode) {
		return Create("icon_iOS", x, y, w, h);
	}

	public static int createIMobileAdView_Android (int mediaId, int spotId, int x, int y) {
		return Create("banner_Android", x, y, 320, 50);
	}

	public static int createIMobileAdIconView_Android (int mediaId, int spotId, int x, int y, int w, int h, iMobileIconParams_Android param) {
		return Create("icon_Android", x, y, w, h);
	}

	public static void showIMobileAdView (int id) {
		if (id >= 0 && id < Views.Count) Views[id].visible = true;
	}

	public static void hideIMobileAdView (int id) {
		if (id >= 0 && id < Views.Count) Views[id].visible = false;
	}
}
