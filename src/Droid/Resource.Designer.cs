#pragma warning disable 1591

namespace ClockInOut.Droid {
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
			global::ZXing.Mobile.Resource.Id.contentFrame = global::ClockInOut.Droid.Resource.Id.contentFrame;
			global::ZXing.Mobile.Resource.Layout.zxingscanneractivitylayout = global::ClockInOut.Droid.Resource.Layout.zxingscanneractivitylayout;
			global::ZXing.Mobile.Resource.Layout.zxingscannerfragmentlayout = global::ClockInOut.Droid.Resource.Layout.zxingscannerfragmentlayout;
		}
		
		public class Attribute {
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Color {
			
			// aapt resource value: 0x7f040007
			public const int accent = 2130968583;
			
			// aapt resource value: 0x7f040001
			public const int assured = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int assured_light = 2130968578;
			
			// aapt resource value: 0x7f040005
			public const int black = 2130968581;
			
			// aapt resource value: 0x7f040004
			public const int grey = 2130968580;
			
			// aapt resource value: 0x7f040000
			public const int primary = 2130968576;
			
			// aapt resource value: 0x7f040006
			public const int primaryDark = 2130968582;
			
			// aapt resource value: 0x7f040009
			public const int splash_background = 2130968585;
			
			// aapt resource value: 0x7f040003
			public const int white = 2130968579;
			
			// aapt resource value: 0x7f040008
			public const int window_background = 2130968584;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int add_icon = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int assured_bar = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int blue_button = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int blue_button_small = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int blue_button_small_chart = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int building_icon_white = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int clock_icon = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int clock_icon_green = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int clock_icon_red = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int clocking_icon = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int drop_icon = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int EditTextStyle = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int green_button_small_chart = 2130837516;
			
			// aapt resource value: 0x7f02001f
			public const int HeaderBar = 2130837535;
			
			// aapt resource value: 0x7f02000d
			public const int lock_ico = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int nfcsymbol_icon = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int no_icon = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int q_icon = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int q_icon_orange = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int qr_icon = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int qr_scan_icon = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int red_button_small_chart = 2130837524;
			
			// aapt resource value: 0x7f020020
			public const int SmallButton = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int SmallButtonSquare = 2130837537;
			
			// aapt resource value: 0x7f020015
			public const int spinner_custom_reg = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int spinner_dropdown = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int spinner_item_border = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int SplashScreen = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int success = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int user_confirm_icon = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int usr_ico = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int usr_ico_white = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int white_logo = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int yes_icon = 2130837534;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f070009
			public const int btnCancel = 2131165193;
			
			// aapt resource value: 0x7f07001b
			public const int btnClockIN = 2131165211;
			
			// aapt resource value: 0x7f07001c
			public const int btnClockOUT = 2131165212;
			
			// aapt resource value: 0x7f070008
			public const int btnConfirm = 2131165192;
			
			// aapt resource value: 0x7f070020
			public const int btnGenerateReport = 2131165216;
			
			// aapt resource value: 0x7f070017
			public const int btnLogin = 2131165207;
			
			// aapt resource value: 0x7f07001e
			public const int btnLogout = 2131165214;
			
			// aapt resource value: 0x7f070018
			public const int btnQR = 2131165208;
			
			// aapt resource value: 0x7f07001d
			public const int btnStatus = 2131165213;
			
			// aapt resource value: 0x7f070025
			public const int Cancel = 2131165221;
			
			// aapt resource value: 0x7f07002b
			public const int checkInDate_Textview = 2131165227;
			
			// aapt resource value: 0x7f07002c
			public const int checkInTime_Textview = 2131165228;
			
			// aapt resource value: 0x7f07002d
			public const int checkOutDate_Textview = 2131165229;
			
			// aapt resource value: 0x7f07002e
			public const int checkOutTime_Textview = 2131165230;
			
			// aapt resource value: 0x7f070024
			public const int Clockin = 2131165220;
			
			// aapt resource value: 0x7f07002a
			public const int Clockout = 2131165226;
			
			// aapt resource value: 0x7f070023
			public const int contentFrame = 2131165219;
			
			// aapt resource value: 0x7f070028
			public const int currentDate_Textview = 2131165224;
			
			// aapt resource value: 0x7f070029
			public const int currentTime_Textview = 2131165225;
			
			// aapt resource value: 0x7f07001f
			public const int filterSpinner = 2131165215;
			
			// aapt resource value: 0x7f070001
			public const int imageView1 = 2131165185;
			
			// aapt resource value: 0x7f070019
			public const int imageView1546 = 2131165209;
			
			// aapt resource value: 0x7f070014
			public const int linearLayout2 = 2131165204;
			
			// aapt resource value: 0x7f070007
			public const int ll1 = 2131165191;
			
			// aapt resource value: 0x7f07000a
			public const int ll3 = 2131165194;
			
			// aapt resource value: 0x7f070002
			public const int ll4 = 2131165186;
			
			// aapt resource value: 0x7f070000
			public const int mainview = 2131165184;
			
			// aapt resource value: 0x7f070026
			public const int opsName_Textview = 2131165222;
			
			// aapt resource value: 0x7f070027
			public const int opsNumber_Textview = 2131165223;
			
			// aapt resource value: 0x7f070012
			public const int textView1 = 2131165202;
			
			// aapt resource value: 0x7f070013
			public const int textView2 = 2131165203;
			
			// aapt resource value: 0x7f07000b
			public const int txtClockInDate = 2131165195;
			
			// aapt resource value: 0x7f07000e
			public const int txtClockInTime = 2131165198;
			
			// aapt resource value: 0x7f07000c
			public const int txtClockOutDate = 2131165196;
			
			// aapt resource value: 0x7f07000f
			public const int txtClockOutTime = 2131165199;
			
			// aapt resource value: 0x7f07001a
			public const int txtCustomer = 2131165210;
			
			// aapt resource value: 0x7f070005
			public const int txtDate = 2131165189;
			
			// aapt resource value: 0x7f07000d
			public const int txtHrsWorked = 2131165197;
			
			// aapt resource value: 0x7f070015
			public const int txtLoginUser = 2131165205;
			
			// aapt resource value: 0x7f070016
			public const int txtPassword = 2131165206;
			
			// aapt resource value: 0x7f070006
			public const int txtTime = 2131165190;
			
			// aapt resource value: 0x7f070010
			public const int txtTotalWorked = 2131165200;
			
			// aapt resource value: 0x7f070021
			public const int txtUserCode = 2131165217;
			
			// aapt resource value: 0x7f070022
			public const int txtUserConfirm = 2131165218;
			
			// aapt resource value: 0x7f070004
			public const int txtUserName = 2131165188;
			
			// aapt resource value: 0x7f070003
			public const int txtUserNumber = 2131165187;
			
			// aapt resource value: 0x7f070011
			public const int txtVersion = 2131165201;
			
			// aapt resource value: 0x7f07002f
			public const int workedHrs_Textview = 2131165231;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f03000e
			public const int AlertDialog = 2130903054;
			
			// aapt resource value: 0x7f030012
			public const int ClientDropDown = 2130903058;
			
			// aapt resource value: 0x7f030011
			public const int ClientSelection = 2130903057;
			
			// aapt resource value: 0x7f030000
			public const int clockin = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int ClockingStatusList = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int clockout = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int Login = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int Main = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int Menu = 2130903045;
			
			// aapt resource value: 0x7f030010
			public const int NfcDialog = 2130903056;
			
			// aapt resource value: 0x7f030006
			public const int NfcWaiting = 2130903046;
			
			// aapt resource value: 0x7f03000f
			public const int QrOrNfcScanDialog = 2130903055;
			
			// aapt resource value: 0x7f030007
			public const int Status = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int Success = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int UserPrompt = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int UserPromptConfirm = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int UserPromptNoManual = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int zxingscanneractivitylayout = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int zxingscannerfragmentlayout = 2130903053;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f050000
			public const int app_name = 2131034112;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			// aapt resource value: 0x7f060004
			public const int MyActionBar = 2131099652;
			
			// aapt resource value: 0x7f060001
			public const int TextAppearance = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int Theme_Main = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int Theme_Menus = 2131099651;
			
			// aapt resource value: 0x7f060000
			public const int Theme_Splash = 2131099648;
			
			// aapt resource value: 0x7f060005
			public const int button_style = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int button_style_small = 2131099654;
			
			// aapt resource value: 0x7f060008
			public const int spinnerDropDownItemStyle = 2131099656;
			
			// aapt resource value: 0x7f060007
			public const int spinnerItemStyle = 2131099655;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
