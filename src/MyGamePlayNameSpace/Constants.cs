/*
 * Holds fixed gameplay numbers for turbo duration and price, starting coins and turbos, and
 * maximum reward.
 */
namespace MyGamePlayNameSpace
{
	public static class Constants
	{
		public const int TurboDuration   	= 5;
		public const int TurboPrice        	= 250;
		public const int InitialCoins    	= 4000;
		public const int InitialTurboes 	= 3;
		public const string SecretKey 	 	= "YOUR_SECRET_KEY";
		public const int  MaxReward 	 	= 150;
	}
}
