// Stand-in for NGUI's UISprite: a widget naming its atlas sprite, with the fill of a filled sprite.
public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}
