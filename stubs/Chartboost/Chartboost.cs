// Stand-in for the Chartboost plugin: nothing shows an impression here; a test may set one visible.
namespace ChartboostSDK
{
	public static class Chartboost
	{
		public static bool impressionVisible;

		public static bool isImpressionVisible() { return impressionVisible; }
	}
}
