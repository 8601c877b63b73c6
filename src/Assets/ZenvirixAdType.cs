public class ZenvirixAdType
{
	//
	// ID of interstitial shown between screens.
	//
	public const int ADTYPE_INTERSTITIAL 								= ZenvirixCMS.CHANGE_SCREENS_INTERSTITIAL;
}
