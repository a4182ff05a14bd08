#pragma warning disable 1591

namespace Location.Droid {
	
	
	/// <summary>Aapt generated class, do not modify. Provides bindings to Android resources.</summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
		}
		
		public class Attribute {
			
			// aapt resource value: 0x7f010000
			public const int ambientEnabled = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int buttonSize = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int cameraBearing = 2130771970;
			
			// aapt resource value: 0x7f010003
			public const int cameraTargetLat = 2130771971;
			
			// aapt resource value: 0x7f010004
			public const int cameraTargetLng = 2130771972;
			
			// aapt resource value: 0x7f010005
			public const int cameraTilt = 2130771973;
			
			// aapt resource value: 0x7f010006
			public const int cameraZoom = 2130771974;
			
			// aapt resource value: 0x7f010007
			public const int circleCrop = 2130771975;
			
			// aapt resource value: 0x7f010008
			public const int colorScheme = 2130771976;
			
			// aapt resource value: 0x7f010009
			public const int imageAspectRatio = 2130771977;
			
			// aapt resource value: 0x7f01000a
			public const int imageAspectRatioAdjust = 2130771978;
			
			// aapt resource value: 0x7f01000b
			public const int liteMode = 2130771979;
			
			// aapt resource value: 0x7f01000c
			public const int mapType = 2130771980;
			
			// aapt resource value: 0x7f01000d
			public const int scopeUris = 2130771981;
			
			// aapt resource value: 0x7f01000e
			public const int uiCompass = 2130771982;
			
			// aapt resource value: 0x7f01000f
			public const int uiMapToolbar = 2130771983;
			
			// aapt resource value: 0x7f010010
			public const int uiRotateGestures = 2130771984;
			
			// aapt resource value: 0x7f010011
			public const int uiScrollGestures = 2130771985;
			
			// aapt resource value: 0x7f010012
			public const int uiTiltGestures = 2130771986;
			
			// aapt resource value: 0x7f010013
			public const int uiZoomControls = 2130771987;
			
			// aapt resource value: 0x7f010014
			public const int uiZoomGestures = 2130771988;
			
			// aapt resource value: 0x7f010015
			public const int useViewLifecycle = 2130771989;
			
			// aapt resource value: 0x7f010016
			public const int zOrderOnTop = 2130771990;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Color {
			
			// aapt resource value: 0x7f020000
			public const int black = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int common_action_bar_splitter = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int common_google_signin_btn_text_dark = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int common_google_signin_btn_text_dark_default = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int common_google_signin_btn_text_dark_disabled = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int common_google_signin_btn_text_dark_focused = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int common_google_signin_btn_text_dark_pressed = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int common_google_signin_btn_text_light = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int common_google_signin_btn_text_light_default = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int common_google_signin_btn_text_light_disabled = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int common_google_signin_btn_text_light_focused = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int common_google_signin_btn_text_light_pressed = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int common_plus_signin_btn_text_dark = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int common_plus_signin_btn_text_dark_default = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int common_plus_signin_btn_text_dark_disabled = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int common_plus_signin_btn_text_dark_focused = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int common_plus_signin_btn_text_dark_pressed = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int common_plus_signin_btn_text_light = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int common_plus_signin_btn_text_light_default = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int common_plus_signin_btn_text_light_disabled = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int common_plus_signin_btn_text_light_focused = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int common_plus_signin_btn_text_light_pressed = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int place_autocomplete_prediction_primary_text = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int place_autocomplete_prediction_primary_text_highlight = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int place_autocomplete_prediction_secondary_text = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int place_autocomplete_search_hint = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int place_autocomplete_search_text = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int place_autocomplete_separator = 2130837531;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Dimension {
			
			// aapt resource value: 0x7f030000
			public const int place_autocomplete_button_padding = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int place_autocomplete_powered_by_google_height = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int place_autocomplete_powered_by_google_start = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int place_autocomplete_prediction_height = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int place_autocomplete_prediction_horizontal_margin = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int place_autocomplete_prediction_primary_text = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int place_autocomplete_prediction_secondary_text = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int place_autocomplete_progress_horizontal_margin = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int place_autocomplete_progress_size = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int place_autocomplete_separator_start = 2130903049;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f040000
			public const int common_full_open_on_phone = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int common_google_signin_btn_icon_dark = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int common_google_signin_btn_icon_dark_disabled = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int common_google_signin_btn_icon_dark_focused = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int common_google_signin_btn_icon_dark_normal = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int common_google_signin_btn_icon_dark_pressed = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int common_google_signin_btn_icon_light = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int common_google_signin_btn_icon_light_disabled = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int common_google_signin_btn_icon_light_focused = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int common_google_signin_btn_icon_light_normal = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int common_google_signin_btn_icon_light_pressed = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int common_google_signin_btn_text_dark = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int common_google_signin_btn_text_dark_disabled = 2130968588;
			
			// aapt resource value: 0x7f04000d
			public const int common_google_signin_btn_text_dark_focused = 2130968589;
			
			// aapt resource value: 0x7f04000e
			public const int common_google_signin_btn_text_dark_normal = 2130968590;
			
			// aapt resource value: 0x7f04000f
			public const int common_google_signin_btn_text_dark_pressed = 2130968591;
			
			// aapt resource value: 0x7f040010
			public const int common_google_signin_btn_text_light = 2130968592;
			
			// aapt resource value: 0x7f040011
			public const int common_google_signin_btn_text_light_disabled = 2130968593;
			
			// aapt resource value: 0x7f040012
			public const int common_google_signin_btn_text_light_focused = 2130968594;
			
			// aapt resource value: 0x7f040013
			public const int common_google_signin_btn_text_light_normal = 2130968595;
			
			// aapt resource value: 0x7f040014
			public const int common_google_signin_btn_text_light_pressed = 2130968596;
			
			// aapt resource value: 0x7f040015
			public const int common_ic_googleplayservices = 2130968597;
			
			// aapt resource value: 0x7f040016
			public const int common_plus_signin_btn_icon_dark = 2130968598;
			
			// aapt resource value: 0x7f040017
			public const int common_plus_signin_btn_icon_dark_disabled = 2130968599;
			
			// aapt resource value: 0x7f040018
			public const int common_plus_signin_btn_icon_dark_focused = 2130968600;
			
			// aapt resource value: 0x7f040019
			public const int common_plus_signin_btn_icon_dark_normal = 2130968601;
			
			// aapt resource value: 0x7f04001a
			public const int common_plus_signin_btn_icon_dark_pressed = 2130968602;
			
			// aapt resource value: 0x7f04001b
			public const int common_plus_signin_btn_icon_light = 2130968603;
			
			// aapt resource value: 0x7f04001c
			public const int common_plus_signin_btn_icon_light_disabled = 2130968604;
			
			// aapt resource value: 0x7f04001d
			public const int common_plus_signin_btn_icon_light_focused = 2130968605;
			
			// aapt resource value: 0x7f04001e
			public const int common_plus_signin_btn_icon_light_normal = 2130968606;
			
			// aapt resource value: 0x7f04001f
			public const int common_plus_signin_btn_icon_light_pressed = 2130968607;
			
			// aapt resource value: 0x7f040020
			public const int common_plus_signin_btn_text_dark = 2130968608;
			
			// aapt resource value: 0x7f040021
			public const int common_plus_signin_btn_text_dark_disabled = 2130968609;
			
			// aapt resource value: 0x7f040022
			public const int common_plus_signin_btn_text_dark_focused = 2130968610;
			
			// aapt resource value: 0x7f040023
			public const int common_plus_signin_btn_text_dark_normal = 2130968611;
			
			// aapt resource value: 0x7f040024
			public const int common_plus_signin_btn_text_dark_pressed = 2130968612;
			
			// aapt resource value: 0x7f040025
			public const int common_plus_signin_btn_text_light = 2130968613;
			
			// aapt resource value: 0x7f040026
			public const int common_plus_signin_btn_text_light_disabled = 2130968614;
			
			// aapt resource value: 0x7f040027
			public const int common_plus_signin_btn_text_light_focused = 2130968615;
			
			// aapt resource value: 0x7f040028
			public const int common_plus_signin_btn_text_light_normal = 2130968616;
			
			// aapt resource value: 0x7f040029
			public const int common_plus_signin_btn_text_light_pressed = 2130968617;
			
			// aapt resource value: 0x7f04002a
			public const int icon = 2130968618;
			
			// aapt resource value: 0x7f04002b
			public const int logo = 2130968619;
			
			// aapt resource value: 0x7f04002c
			public const int places_ic_clear = 2130968620;
			
			// aapt resource value: 0x7f04002d
			public const int places_ic_search = 2130968621;
			
			// aapt resource value: 0x7f04002e
			public const int powered_by_google_dark = 2130968622;
			
			// aapt resource value: 0x7f04002f
			public const int powered_by_google_light = 2130968623;
			
			// aapt resource value: 0x7f040030
			public const int RSplash = 2130968624;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f050000
			public const int adjust_height = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int adjust_width = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int auto = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int dark = 2131034115;
			
			// aapt resource value: 0x7f050004
			public const int hybrid = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int icon_only = 2131034117;
			
			// aapt resource value: 0x7f050006
			public const int light = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int none = 2131034119;
			
			// aapt resource value: 0x7f050008
			public const int normal = 2131034120;
			
			// aapt resource value: 0x7f050009
			public const int place_autocomplete_clear_button = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public const int place_autocomplete_powered_by_google = 2131034122;
			
			// aapt resource value: 0x7f05000b
			public const int place_autocomplete_prediction_primary_text = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public const int place_autocomplete_prediction_secondary_text = 2131034124;
			
			// aapt resource value: 0x7f05000d
			public const int place_autocomplete_progress = 2131034125;
			
			// aapt resource value: 0x7f05000e
			public const int place_autocomplete_search_button = 2131034126;
			
			// aapt resource value: 0x7f05000f
			public const int place_autocomplete_search_input = 2131034127;
			
			// aapt resource value: 0x7f050010
			public const int place_autocomplete_separator = 2131034128;
			
			// aapt resource value: 0x7f050011
			public const int satellite = 2131034129;
			
			// aapt resource value: 0x7f050012
			public const int standard = 2131034130;
			
			// aapt resource value: 0x7f050013
			public const int terrain = 2131034131;
			
			// aapt resource value: 0x7f050014
			public const int webView = 2131034132;
			
			// aapt resource value: 0x7f050015
			public const int wide = 2131034133;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			// aapt resource value: 0x7f060000
			public const int google_play_services_version = 2131099648;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f070000
			public const int Main = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int place_autocomplete_fragment = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int place_autocomplete_item_powered_by_google = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int place_autocomplete_item_prediction = 2131165187;
			
			// aapt resource value: 0x7f070004
			public const int place_autocomplete_progress = 2131165188;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Mipmap {
			
			// aapt resource value: 0x7f080000
			public const int Icon = 2131230720;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f090000
			public const int app_name = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int auth_google_play_services_client_facebook_display_name = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int auth_google_play_services_client_google_display_name = 2131296258;
			
			// aapt resource value: 0x7f090003
			public const int common_google_play_services_api_unavailable_text = 2131296259;
			
			// aapt resource value: 0x7f090004
			public const int common_google_play_services_enable_button = 2131296260;
			
			// aapt resource value: 0x7f090005
			public const int common_google_play_services_enable_text = 2131296261;
			
			// aapt resource value: 0x7f090006
			public const int common_google_play_services_enable_title = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int common_google_play_services_install_button = 2131296263;
			
			// aapt resource value: 0x7f090008
			public const int common_google_play_services_install_text_phone = 2131296264;
			
			// aapt resource value: 0x7f090009
			public const int common_google_play_services_install_text_tablet = 2131296265;
			
			// aapt resource value: 0x7f09000a
			public const int common_google_play_services_install_title = 2131296266;
			
			// aapt resource value: 0x7f09000b
			public const int common_google_play_services_invalid_account_text = 2131296267;
			
			// aapt resource value: 0x7f09000c
			public const int common_google_play_services_invalid_account_title = 2131296268;
			
			// aapt resource value: 0x7f09000d
			public const int common_google_play_services_network_error_text = 2131296269;
			
			// aapt resource value: 0x7f09000e
			public const int common_google_play_services_network_error_title = 2131296270;
			
			// aapt resource value: 0x7f09000f
			public const int common_google_play_services_notification_ticker = 2131296271;
			
			// aapt resource value: 0x7f090010
			public const int common_google_play_services_restricted_profile_text = 2131296272;
			
			// aapt resource value: 0x7f090011
			public const int common_google_play_services_restricted_profile_title = 2131296273;
			
			// aapt resource value: 0x7f090012
			public const int common_google_play_services_sign_in_failed_text = 2131296274;
			
			// aapt resource value: 0x7f090013
			public const int common_google_play_services_sign_in_failed_title = 2131296275;
			
			// aapt resource value: 0x7f090014
			public const int common_google_play_services_unknown_issue = 2131296276;
			
			// aapt resource value: 0x7f090015
			public const int common_google_play_services_unsupported_text = 2131296277;
			
			// aapt resource value: 0x7f090016
			public const int common_google_play_services_unsupported_title = 2131296278;
			
			// aapt resource value: 0x7f090017
			public const int common_google_play_services_update_button = 2131296279;
			
			// aapt resource value: 0x7f090018
			public const int common_google_play_services_update_text = 2131296280;
			
			// aapt resource value: 0x7f090019
			public const int common_google_play_services_update_title = 2131296281;
			
			// aapt resource value: 0x7f09001a
			public const int common_google_play_services_updating_text = 2131296282;
			
			// aapt resource value: 0x7f09001b
			public const int common_google_play_services_updating_title = 2131296283;
			
			// aapt resource value: 0x7f09001c
			public const int common_google_play_services_wear_update_text = 2131296284;
			
			// aapt resource value: 0x7f09001d
			public const int common_open_on_phone = 2131296285;
			
			// aapt resource value: 0x7f09001e
			public const int common_signin_button_text = 2131296286;
			
			// aapt resource value: 0x7f09001f
			public const int common_signin_button_text_long = 2131296287;
			
			// aapt resource value: 0x7f090020
			public const int hello = 2131296288;
			
			// aapt resource value: 0x7f090021
			public const int place_autocomplete_clear_button = 2131296289;
			
			// aapt resource value: 0x7f090022
			public const int place_autocomplete_search_hint = 2131296290;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			// aapt resource value: 0x7f0a0000
			public const int SplashTheme = 2131361792;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public class Styleable {
			
			// aapt resource value: { 0x7f010007,0x7f010009,0x7f01000a }
			public static int[] LoadingImageView = new int[] {
					2130771975,
					2130771977,
					2130771978};
			
			// aapt resource value: 0
			public const int LoadingImageView_circleCrop = 0;
			
			// aapt resource value: 1
			public const int LoadingImageView_imageAspectRatio = 1;
			
			// aapt resource value: 2
			public const int LoadingImageView_imageAspectRatioAdjust = 2;
			
			// aapt resource value: { 0x7f010000,0x7f010002,0x7f010003,0x7f010004,0x7f010005,0x7f010006,0x7f01000b,0x7f01000c,0x7f01000e,0x7f01000f,0x7f010010,0x7f010011,0x7f010012,0x7f010013,0x7f010014,0x7f010015,0x7f010016 }
			public static int[] MapAttrs = new int[] {
					2130771968,
					2130771970,
					2130771971,
					2130771972,
					2130771973,
					2130771974,
					2130771979,
					2130771980,
					2130771982,
					2130771983,
					2130771984,
					2130771985,
					2130771986,
					2130771987,
					2130771988,
					2130771989,
					2130771990};
			
			// aapt resource value: 0
			public const int MapAttrs_ambientEnabled = 0;
			
			// aapt resource value: 1
			public const int MapAttrs_cameraBearing = 1;
			
			// aapt resource value: 2
			public const int MapAttrs_cameraTargetLat = 2;
			
			// aapt resource value: 3
			public const int MapAttrs_cameraTargetLng = 3;
			
			// aapt resource value: 4
			public const int MapAttrs_cameraTilt = 4;
			
			// aapt resource value: 5
			public const int MapAttrs_cameraZoom = 5;
			
			// aapt resource value: 6
			public const int MapAttrs_liteMode = 6;
			
			// aapt resource value: 7
			public const int MapAttrs_mapType = 7;
			
			// aapt resource value: 8
			public const int MapAttrs_uiCompass = 8;
			
			// aapt resource value: 9
			public const int MapAttrs_uiMapToolbar = 9;
			
			// aapt resource value: 10
			public const int MapAttrs_uiRotateGestures = 10;
			
			// aapt resource value: 11
			public const int MapAttrs_uiScrollGestures = 11;
			
			// aapt resource value: 12
			public const int MapAttrs_uiTiltGestures = 12;
			
			// aapt resource value: 13
			public const int MapAttrs_uiZoomControls = 13;
			
			// aapt resource value: 14
			public const int MapAttrs_uiZoomGestures = 14;
			
			// aapt resource value: 15
			public const int MapAttrs_useViewLifecycle = 15;
			
			// aapt resource value: 16
			public const int MapAttrs_zOrderOnTop = 16;
			
			// aapt resource value: { 0x7f010001,0x7f010008,0x7f01000d }
			public static int[] SignInButton = new int[] {
					2130771969,
					2130771976,
					2130771981};
			
			// aapt resource value: 0
			public const int SignInButton_buttonSize = 0;
			
			// aapt resource value: 1
			public const int SignInButton_colorScheme = 1;
			
			// aapt resource value: 2
			public const int SignInButton_scopeUris = 2;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
