/*
 * Holds shared constants and static tables for the coin economy: booster key names, booster and
 * lantern prices, free-coin rewards, analytics category and action strings, and coin popup
 * animation names and delay. KEY_INSTALL is joined with an app's install URL to form the
 * PlayerPrefs key that InstallAppController and InstallAppItem read and write to mark an offer as
 * taken. The struct's only instance field is gameState, and action is a static instance of it.
 */
using UnityEngine;

public struct CoinManager {
	public static CoinManager action;
	public static string KEY_RATE;

	// key item
	public static string[] KEYITEM = {"rainbow", "superaim", "superswap", "dragonegg", "antibadboon", "antideath", "antilaterndrain", "none"};

	// fix coin install app & ads
	public static int FREECOIN_INSTALL_APP = 5;
	/// <summary>
	/// Unlike FREECOIN_RATING below, these rewards are static fields rather than constants, so they
	/// can be changed at run time.
	/// </summary>
	public static int FREECOIN_WATCH_VIDEO = 1;
		
	// category name
	public const string KEY_INSTALL = "installed-";
	public const string GETFREECOIN_CATEGORY = "get-free-coin-event";
	public const string BUYCOIN_CATEGORY = "buy-coins-popup";
	
	public const string SHOP_CATELORY = "Shop";
	public const string ADS_CATELORY = "Advertisment";
	
	public const string VIEW_VIDEO_CATELORY = "View Video";
	/// <summary>
	/// Holds the same text as the constant above, so either name produces the same category.
	/// </summary>
	public const string VIEWVIDEO_CATELORY = "View Video";

	public const string SOCIAL_CATEGORY = "Social";	
	public const string RATING_CATEGORY = "Rating";
	public const string MOREAPP_CATEGORY = "More App";
	public const string IAP_CATEGORY = "IAP";


	// action take
	public const string DOWNLOAD_ACTION = "Download";
	public const string CLICK_ACTION = "Click";
	public const string VIEW_ACTION = "View";
	public const string BUY_ACTION = "Buy Item";
	public const string BUY_IAP_ACTION = "Buy";
	public const string SHARE_ACTION = "Share";
	public const string INVITE_ACTION = "Invite Friend";
	
	
	public const int FREECOIN_RATING = 5;
	
	public const string KEY_COIN = "coin";
	public const string PROMOTION = "Promotion";
	
	
	// lib gui
	public const float POPUP_DELAY_TIME = 0.55f;
	public const string POPUP_HIDE_ANIMATION = "HideCoinPopup";
	public const string POPUP_SHOW_ANIMATION = "OpenCoinPopup";
	
	
	/// <summary>
	/// The only per-instance field; every other member is static or const.
	/// </summary>
	public Configurations.State gameState;

	// cost item			
	public const int COST_RAINBOW = 20;
	public const int COST_SUPERAIM = 25;
	public const int COST_SUPERSWAP = 10;
	public const int COST_DRAGONEGG = 100;
	public const int COST_ANTI_BADBOON = 20;
	public const int COST_ANTI_DEATH = 20;
	public const int COST_ANTI_LATERNDRAIN = 20;
	
	public const int COST_10EXTRA = 40;
	
	public const int COST_BLUE_LANTERN = 15;
	public const int COST_RED_LANTERN = 15;
	public const int COST_YELLOW_LANTERN = 15;
	public const int COST_GREEN_LANTERN = 15;
	
	/// <summary>
	/// The first seven entries follow the order of the first seven KEYITEM names, so
	/// BOOSTER_PRICE[3] is the dragonegg cost of 100. After those come the extra-move and lantern
	/// costs, so index 7 is 40 while KEYITEM[7] is "none".
	/// </summary>
	public static int[] BOOSTER_PRICE = {
		COST_RAINBOW,
		COST_SUPERAIM,
		COST_SUPERSWAP,
		COST_DRAGONEGG,
		COST_ANTI_BADBOON,
		COST_ANTI_DEATH,
		COST_ANTI_LATERNDRAIN,
		
		COST_10EXTRA,
		COST_BLUE_LANTERN,		
		COST_RED_LANTERN,
		COST_YELLOW_LANTERN,
		COST_GREEN_LANTERN
		};	
	
	// promotion
	public const string PROMOTION_RAINBOW = "Promo_Rainbow";
	public const string PROMOTION_SUPERAIM = "Promo_SuperAim";
	public const string PROMOTION_SUPERSWAP = "Promo_SuperSwap";
	public const string PROMOTION_DRAGONEGG = "Promo_DragonEgg";
}
