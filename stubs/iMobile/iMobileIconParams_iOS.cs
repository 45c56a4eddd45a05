// Stand-in for the iMobile ad SDK's iOS icon-ad settings.
public class iMobileIconParams_iOS
{
	public int iconNumber;
}
