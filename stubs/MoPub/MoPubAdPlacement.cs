// Stand-in for the MoPub plugin's banner positions.
public enum MoPubAdPlacement
{
	BottomCenter
}
