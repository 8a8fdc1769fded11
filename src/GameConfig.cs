/*
 * Holds fixed settings for ads, analytics, store links and screenshots as static readonly values,
 * building store and rating URLs from identifiers declared above them. A screenshot folder
 * property creates its directory on demand, and a lazily created shared instance is exposed,
 * though every setting is static.
 */
using System.IO;
using UnityEngine;

public class GameConfig
{
	public static readonly bool DEBUG_MODE = false;
	
	//select if banner or interstitial ads should be shown
	public static readonly bool BANNER_ENABLED = true;
	
	public static readonly bool MORE_GAMES_ENABLED = true;
	
	//Flurry
	public static readonly string FLURRY_API_KEY_ANDROID = "YOUR_FLURRY_API_KEY_ANDROID";
	public static readonly string FLURRY_API_KEY_IOS = "YOUR_FLURRY_API_KEY_IOS";
	
	//AdBuddiz
	public static readonly string ADBUDDIZ_PUBLISHER_KEY_ANDROID = "YOUR_ADBUDDIZ_PUBLISHER_KEY_ANDROID";
	public static readonly string ADBUDDIZ_PUBLISHER_KEY_IOS = "YOUR_ADBUDDIZ_PUBLISHER_KEY_IOS";
	
	//ChartBoost
	public static readonly string CHARTBOOST_APP_ID_ANDROID = "YOUR_CHARTBOOST_APP_ID_ANDROID";
	public static readonly string CHARTBOOST_APP_SIGNATURE_ANDROID = "YOUR_CHARTBOOST_APP_SIGNATURE_ANDROID";
	public static readonly string CHARTBOOST_APP_ID_IOS = "YOUR_CHARTBOOST_APP_ID_IOS";
	public static readonly string CHARTBOOST_APP_SIGNATURE_IOS = "YOUR_CHARTBOOST_APP_SIGNATURE_IOS";
	
	public static readonly MoPubAdPlacement MOPUB_POSITION_ANDROID = MoPubAdPlacement.BottomCenter;
	
	public static readonly string MOPUB_AD_UNIT_ID_ANDROID_PHONE = "YOUR_MOPUB_AD_UNIT_ID_ANDROID_PHONE";
	
	public static readonly string MOPUB_AD_UNIT_ID_ANDROID_FULLSCREEN_PHONE = "YOUR_MOPUB_AD_UNIT_ID_ANDROID_FULLSCREEN_PHONE";
	
	//Upsight
	public static readonly string UPSIGHT_APP_TOKEN_IOS = "YOUR_UPSIGHT_APP_TOKEN_IOS";
	public static readonly string UPSIGHT_APP_SECRET_IOS = "YOUR_UPSIGHT_APP_SECRET_IOS";
	public static readonly string UPSIGHT_INTERSTITIAL_IN_GAME = "interstitial_in_game";
	public static readonly string UPSIGHT_INTERSTITIAL_ON_RESTART = "interstitial_on_restart";
	
	//mobileCore
	public static readonly string MOBILECORE_DEV_HASH = "YOUR_MOBILECORE_DEV_HASH";
	
	//WP8
	public static readonly string MOREGAMES_WP8 = "ms-windows-store:search?publisher=ExampleGames";
	
	public static readonly string PRODUCT_ID_WP8 = "";
	public static readonly string RATE_LINK_WP8 = "ms-windows-store:reviewapp?appid=" + PRODUCT_ID_WP8;
	
	//GENERAL
	public static readonly string GAME_NAME = "Stylish Wedding";
	public static readonly string BUNDLE_ID = "com.example.stylish.wedding.dressup";
	public static readonly string GOOGLE_PLAY_ACCOUNT = "Example Publisher";
	public static readonly string ITUNES_APPID = "YOUR_ITUNES_APPID";

	
	/// <summary>
	/// Static field initializers run in declaration order, so each composed URL must stay below the
	/// fields it concatenates; here the bundle id is appended, giving a URL ending in
	/// id=com.example.stylish.wedding.dressup.
	/// </summary>
	public static readonly string GOOGLE_PLAY_URL = "https://play.google.com/store/apps/details?id=" + BUNDLE_ID;
	/// <summary>
	/// The account name is wrapped in escaped double quotes inside the query string.
	/// </summary>
	public static readonly string GOOGLE_PLAY_COMPANY_URL = "market://search?q=pub:\"" + GOOGLE_PLAY_ACCOUNT + "\"";
	public static readonly string RATE_LINK_ANDROID = "market://details?id=" + BUNDLE_ID + "&reviewId=0";
	public static readonly string ITUNES_URL = "https://itunes.apple.com/app/id" + ITUNES_APPID;
	public static readonly string ITUNES_COMPANY_URL = "http://appstore.com/exampledeveloper";
	
	public static readonly string WINDOWS_IMAGES_DIR = @"e:\temp\";
	/// <summary>
	/// Built from the game name, so it resolves to /sdcard/Stylish Wedding/, a path containing a
	/// space.
	/// </summary>
	public static readonly string ANDROID_IMAGES_DIR = "/sdcard/" + GAME_NAME + "/"; //SD card directory
	
	public static string ScreenshotFolder {
		get {
			// Checked on every read, so a folder removed at runtime is recreated; any IO failure
			// from CreateDirectory propagates to the caller of the getter.
			if (!Directory.Exists(ANDROID_IMAGES_DIR))
				Directory.CreateDirectory(ANDROID_IMAGES_DIR);
			
			return ANDROID_IMAGES_DIR;
		}
	}
	
	private static GameConfig _instance;
	private static string _screenshotFolder;
	
	public static GameConfig Instance {
		get {
			// Created on first access and reused afterwards; no constructor is declared, so the
			// default one runs.
			if (_instance == null)
				_instance = new GameConfig();
			return _instance;
		}
	}
}
