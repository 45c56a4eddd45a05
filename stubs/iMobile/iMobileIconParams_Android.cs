// Stand-in for the iMobile ad SDK's Android icon-ad settings.
public class iMobileIconParams_Android
{
	public int iconNumber;
}
