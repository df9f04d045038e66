#pragma warning disable 1591

namespace CloudStorage_Android {
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
		}
		
		public class Animation {
			
			// aapt resource value: 0x7f040000
			public const int slide_in_left = 2130968576;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public class Array {
			
			// aapt resource value: 0x7f060000
			public const int share_settings_options = 2131099648;
			
			// aapt resource value: 0x7f060002
			public const int short_settings_options = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int short_settings_values = 2131099651;
			
			// aapt resource value: 0x7f060001
			public const int single_select_upload = 2131099649;
			
			static Array() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array() {
			}
		}
		
		public class Attribute {
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Color {
			
			// aapt resource value: 0x7f070014
			public const int ab_text = 2131165204;
			
			// aapt resource value: 0x7f070019
			public const int add_item_text = 2131165209;
			
			// aapt resource value: 0x7f070003
			public const int black = 2131165187;
			
			// aapt resource value: 0x7f07000a
			public const int brightblue = 2131165194;
			
			// aapt resource value: 0x7f070007
			public const int brightgray = 2131165191;
			
			// aapt resource value: 0x7f070009
			public const int brightgreen = 2131165193;
			
			// aapt resource value: 0x7f070008
			public const int brightred = 2131165192;
			
			// aapt resource value: 0x7f07000c
			public const int darkblue = 2131165196;
			
			// aapt resource value: 0x7f070005
			public const int darkgray = 2131165189;
			
			// aapt resource value: 0x7f07000b
			public const int darkred = 2131165195;
			
			// aapt resource value: 0x7f07001b
			public const int description_text = 2131165211;
			
			// aapt resource value: 0x7f07000e
			public const int dialog_title_blue = 2131165198;
			
			// aapt resource value: 0x7f070021
			public const int faq_bg = 2131165217;
			
			// aapt resource value: 0x7f070011
			public const int layout_background = 2131165201;
			
			// aapt resource value: 0x7f070006
			public const int lightgray = 2131165190;
			
			// aapt resource value: 0x7f070012
			public const int list_background = 2131165202;
			
			// aapt resource value: 0x7f070018
			public const int list_item_text = 2131165208;
			
			// aapt resource value: 0x7f070013
			public const int login_background = 2131165203;
			
			// aapt resource value: 0x7f070002
			public const int offwhite = 2131165186;
			
			// aapt resource value: 0x7f07001a
			public const int path_background = 2131165210;
			
			// aapt resource value: 0x7f07000f
			public const int pressed_button = 2131165199;
			
			// aapt resource value: 0x7f07000d
			public const int pressed_caltetix = 2131165197;
			
			// aapt resource value: 0x7f070000
			public const int pressed_galrotro = 2131165184;
			
			// aapt resource value: 0x7f070010
			public const int recover_password = 2131165200;
			
			// aapt resource value: 0x7f070004
			public const int red = 2131165188;

			// aapt resource value: 0x7f07001e
			public const int row_default = 2131165214;
			
			// aapt resource value: 0x7f070022
			public const int row_file = 2131165218;
			
			// aapt resource value: 0x7f07001f
			public const int row_file_name = 2131165215;
			
			// aapt resource value: 0x7f070020
			public const int row_file_size = 2131165216;
			
			// aapt resource value: 0x7f07001d
			public const int row_focused = 2131165213;
			
			// aapt resource value: 0x7f07001c
			public const int row_pressed = 2131165212;
			
			// aapt resource value: 0x7f070017
			public const int text = 2131165207;
			
			// aapt resource value: 0x7f070023
			public const int text_item_hidden = 2131165219;
			
			// aapt resource value: 0x7f070016
			public const int transgray = 2131165206;
			
			// aapt resource value: 0x7f070015
			public const int transparent = 2131165205;
			
			// aapt resource value: 0x7f070001
			public const int white = 2131165185;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int ab_bottom_solid_caltetix = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int ab_solid_caltetix = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int ab_stacked_solid_caltetix = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int ab_transparent_caltetix = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int ai_file = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int appicon = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int ico_avi = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int folder_cloud = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int ico_bmp = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int btn_check_holo_dark = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int btn_check_off_disabled_focused_holo_dark = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int btn_check_off_disabled_focused_holo_light = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int btn_check_off_disabled_holo_dark = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int btn_check_off_disabled_holo_light = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int btn_check_off_focused_holo_dark = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int btn_check_off_focused_holo_light = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int btn_check_off_holo_dark = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int btn_check_off_holo_light = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int btn_check_off_pressed_holo_dark = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int btn_check_off_pressed_holo_light = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int btn_check_on_disabled_focused_holo_dark = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int btn_check_on_disabled_focused_holo_light = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int btn_check_on_disabled_holo_dark = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int btn_check_on_disabled_holo_light = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int btn_check_on_focused_holo_dark = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int btn_check_on_focused_holo_light = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int btn_check_on_holo_dark = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int btn_check_on_holo_light = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int btn_check_on_pressed_holo_dark = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int btn_check_on_pressed_holo_light = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int btn_default_disabled_focused_holo_dark = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int btn_default_disabled_focused_holo_light = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int btn_default_disabled_holo_dark = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int btn_default_disabled_holo_light = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int btn_default_focused_holo_dark = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int btn_default_focused_holo_light = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int btn_default_holo_dark = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int btn_default_normal_holo_dark = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int btn_default_normal_holo_light = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int btn_default_pressed_holo_dark = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int btn_default_pressed_holo_light = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int btn_radio_holo_dark = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int btn_radio_off_disabled_focused_holo_dark = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int btn_radio_off_disabled_focused_holo_light = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int btn_radio_off_disabled_holo_dark = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int btn_radio_off_disabled_holo_light = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int btn_radio_off_focused_holo_dark = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int btn_radio_off_focused_holo_light = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int btn_radio_off_holo_dark = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int btn_radio_off_holo_light = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int btn_radio_off_pressed_holo_dark = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int btn_radio_off_pressed_holo_light = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int btn_radio_on_disabled_focused_holo_dark = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int btn_radio_on_disabled_focused_holo_light = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int btn_radio_on_disabled_holo_dark = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int btn_radio_on_disabled_holo_light = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int btn_radio_on_focused_holo_dark = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int btn_radio_on_focused_holo_light = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int btn_radio_on_holo_dark = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int btn_radio_on_holo_light = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int btn_radio_on_pressed_holo_dark = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int btn_radio_on_pressed_holo_light = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int btn_toggle_holo_dark = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int btn_toggle_off_disabled_focused_holo_dark = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int btn_toggle_off_disabled_focused_holo_light = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int btn_toggle_off_disabled_holo_dark = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int btn_toggle_off_disabled_holo_light = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int btn_toggle_off_focused_holo_dark = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int btn_toggle_off_focused_holo_light = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int btn_toggle_off_normal_holo_dark = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int btn_toggle_off_normal_holo_light = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int btn_toggle_off_pressed_holo_dark = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int btn_toggle_off_pressed_holo_light = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int btn_toggle_on_disabled_focused_holo_dark = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int btn_toggle_on_disabled_focused_holo_light = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int btn_toggle_on_disabled_holo_dark = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int btn_toggle_on_disabled_holo_light = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int btn_toggle_on_focused_holo_dark = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int btn_toggle_on_focused_holo_light = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int btn_toggle_on_normal_holo_dark = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int btn_toggle_on_normal_holo_light = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int btn_toggle_on_pressed_holo_dark = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int btn_toggle_on_pressed_holo_light = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int css_file = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int ico_doc = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int edit_text_holo_dark = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int ico_fla = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int ico_dir = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int ico_dircontent = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int icon_file = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int ico_gif = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int ico_html = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int ic_action_app = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int ic_action_group = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int ic_action_new_folder = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int ic_action_refresh = 2130837599;
			
			// aapt resource value: 0x7f0200c8
			public const int ic_action_search = 2130837704;
			
			// aapt resource value: 0x7f020060
			public const int ic_action_user = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int ic_launcher = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int contact_info_menu = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int ic_menu_new_folder = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int ic_menu_refresh = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int user_info_menu = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int NavigationInfo = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int ico_ico = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int ico_jpg = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int ico_javascript = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int list_focused_holo = 2130837610;
			
			// aapt resource value: 0x7f02006b
			public const int list_focused_caltetix = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int list_longpressed_holo = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int list_pressed_holo_dark = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int list_pressed_holo_light = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int list_selector_background_transition_holo_dark = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int list_selector_disabled_holo_dark = 2130837616;
			
			// aapt resource value: 0x7f020071
			public const int list_selector_disabled_holo_light = 2130837617;
			
			// aapt resource value: 0x7f020072
			public const int list_selector_holo_dark = 2130837618;
			
			// aapt resource value: 0x7f020073
			public const int icon = 2130837619;
			
			// aapt resource value: 0x7f020074
			public const int menu_dropdown_panel_caltetix = 2130837620;
			
			// aapt resource value: 0x7f020075
			public const int menu_hardkey_panel_caltetix = 2130837621;
			
			// aapt resource value: 0x7f020076
			public const int ico_mov = 2130837622;
			
			// aapt resource value: 0x7f020077
			public const int ico_music = 2130837623;
			
			// aapt resource value: 0x7f020078
			public const int ic_answer_reject = 2130837624;
			
			// aapt resource value: 0x7f020079
			public const int culb_logo = 2130837625;
			
			// aapt resource value: 0x7f02007a
			public const int icon_folder_up = 2130837626;
			
			// aapt resource value: 0x7f02007b
			public const int open_folder_full = 2130837627;
			
			// aapt resource value: 0x7f02007c
			public const int ico_pdf = 2130837628;
			
			// aapt resource value: 0x7f02007d
			public const int ico_php = 2130837629;
			
			// aapt resource value: 0x7f02007e
			public const int ico_png = 2130837630;
			
			// aapt resource value: 0x7f02007f
			public const int ico_ppt = 2130837631;
			
			// aapt resource value: 0x7f020080
			public const int pressed_background_caltetix = 2130837632;
			
			// aapt resource value: 0x7f020081
			public const int progress_bg_holo_dark = 2130837633;
			
			// aapt resource value: 0x7f020082
			public const int progress_bg_holo_light = 2130837634;
			
			// aapt resource value: 0x7f020083
			public const int progress_bg_caltetix = 2130837635;
			
			// aapt resource value: 0x7f020084
			public const int progress_horizontal_holo_dark = 2130837636;
			
			// aapt resource value: 0x7f020085
			public const int progress_horizontal_caltetix = 2130837637;
			
			// aapt resource value: 0x7f020086
			public const int progress_indeterminate_horizontal_holo_dark = 2130837638;
			
			// aapt resource value: 0x7f020087
			public const int progress_primary_holo = 2130837639;
			
			// aapt resource value: 0x7f020088
			public const int progress_primary_caltetix = 2130837640;
			
			// aapt resource value: 0x7f020089
			public const int progress_secondary_holo = 2130837641;
			
			// aapt resource value: 0x7f02008a
			public const int progress_secondary_caltetix = 2130837642;
			
			// aapt resource value: 0x7f02008b
			public const int progressbar_indeterminate_holo1 = 2130837643;
			
			// aapt resource value: 0x7f02008c
			public const int progressbar_indeterminate_holo2 = 2130837644;
			
			// aapt resource value: 0x7f02008d
			public const int progressbar_indeterminate_holo3 = 2130837645;
			
			// aapt resource value: 0x7f02008e
			public const int progressbar_indeterminate_holo4 = 2130837646;
			
			// aapt resource value: 0x7f02008f
			public const int progressbar_indeterminate_holo5 = 2130837647;
			
			// aapt resource value: 0x7f020090
			public const int progressbar_indeterminate_holo6 = 2130837648;
			
			// aapt resource value: 0x7f020091
			public const int progressbar_indeterminate_holo7 = 2130837649;
			
			// aapt resource value: 0x7f020092
			public const int progressbar_indeterminate_holo8 = 2130837650;
			
			// aapt resource value: 0x7f020093
			public const int ico_psd = 2130837651;
			
			// aapt resource value: 0x7f020094
			public const int scrubber_control_disabled_holo = 2130837652;
			
			// aapt resource value: 0x7f020095
			public const int scrubber_control_focused_holo = 2130837653;
			
			// aapt resource value: 0x7f020096
			public const int scrubber_control_normal_holo = 2130837654;
			
			// aapt resource value: 0x7f020097
			public const int scrubber_control_pressed_holo = 2130837655;
			
			// aapt resource value: 0x7f020098
			public const int scrubber_control_selector_holo_dark = 2130837656;
			
			// aapt resource value: 0x7f020099
			public const int scrubber_primary_holo = 2130837657;
			
			// aapt resource value: 0x7f02009a
			public const int scrubber_progress_horizontal_holo_dark = 2130837658;
			
			// aapt resource value: 0x7f02009b
			public const int scrubber_secondary_holo = 2130837659;
			
			// aapt resource value: 0x7f02009c
			public const int scrubber_track_holo_dark = 2130837660;
			
			// aapt resource value: 0x7f02009d
			public const int scrubber_track_holo_light = 2130837661;
			
			// aapt resource value: 0x7f02009e
			public const int selectable_background_caltetix = 2130837662;
			
			// aapt resource value: 0x7f02009f
			public const int spinner_ab_default_caltetix = 2130837663;
			
			// aapt resource value: 0x7f0200a0
			public const int spinner_ab_disabled_caltetix = 2130837664;
			
			// aapt resource value: 0x7f0200a1
			public const int spinner_ab_focused_caltetix = 2130837665;
			
			// aapt resource value: 0x7f0200a2
			public const int spinner_ab_pressed_caltetix = 2130837666;
			
			// aapt resource value: 0x7f0200a3
			public const int spinner_background_ab_caltetix = 2130837667;
			
			// aapt resource value: 0x7f0200a4
			public const int spinner_background_holo_dark = 2130837668;
			
			// aapt resource value: 0x7f0200a5
			public const int spinner_default_holo_dark = 2130837669;
			
			// aapt resource value: 0x7f0200a6
			public const int spinner_default_holo_light = 2130837670;
			
			// aapt resource value: 0x7f0200a7
			public const int spinner_disabled_holo_dark = 2130837671;
			
			// aapt resource value: 0x7f0200a8
			public const int spinner_disabled_holo_light = 2130837672;
			
			// aapt resource value: 0x7f0200a9
			public const int spinner_focused_holo_dark = 2130837673;
			
			// aapt resource value: 0x7f0200aa
			public const int spinner_focused_holo_light = 2130837674;
			
			// aapt resource value: 0x7f0200ab
			public const int spinner_pressed_holo_dark = 2130837675;
			
			// aapt resource value: 0x7f0200ac
			public const int spinner_pressed_holo_light = 2130837676;
			
			// aapt resource value: 0x7f0200ad
			public const int splash = 2130837677;
			
			// aapt resource value: 0x7f0200ae
			public const int ico_swf = 2130837678;
			
			// aapt resource value: 0x7f0200af
			public const int tab_indicator_ab_caltetix = 2130837679;
			
			// aapt resource value: 0x7f0200b0
			public const int tab_selected_focused_caltetix = 2130837680;
			
			// aapt resource value: 0x7f0200b1
			public const int tab_selected_caltetix = 2130837681;
			
			// aapt resource value: 0x7f0200b2
			public const int tab_selected_pressed_caltetix = 2130837682;
			
			// aapt resource value: 0x7f0200b3
			public const int tab_unselected_focused_caltetix = 2130837683;
			
			// aapt resource value: 0x7f0200b4
			public const int tab_unselected_pressed_caltetix = 2130837684;
			
			// aapt resource value: 0x7f0200b5
			public const int textfield_activated_holo_dark = 2130837685;
			
			// aapt resource value: 0x7f0200b6
			public const int textfield_activated_holo_light = 2130837686;
			
			// aapt resource value: 0x7f0200b7
			public const int textfield_default_holo_dark = 2130837687;
			
			// aapt resource value: 0x7f0200b8
			public const int textfield_default_holo_light = 2130837688;
			
			// aapt resource value: 0x7f0200b9
			public const int textfield_disabled_focused_holo_dark = 2130837689;
			
			// aapt resource value: 0x7f0200ba
			public const int textfield_disabled_focused_holo_light = 2130837690;
			
			// aapt resource value: 0x7f0200bb
			public const int textfield_disabled_holo_dark = 2130837691;
			
			// aapt resource value: 0x7f0200bc
			public const int textfield_disabled_holo_light = 2130837692;
			
			// aapt resource value: 0x7f0200bd
			public const int textfield_focused_holo_dark = 2130837693;
			
			// aapt resource value: 0x7f0200be
			public const int textfield_focused_holo_light = 2130837694;
			
			// aapt resource value: 0x7f0200bf
			public const int ico_tiff = 2130837695;
			
			// aapt resource value: 0x7f0200c0
			public const int ico_psf = 2130837696;
			
			// aapt resource value: 0x7f0200c1
			public const int ico_txt = 2130837697;
			
			// aapt resource value: 0x7f0200c2
			public const int vendorlogo = 2130837698;
			
			// aapt resource value: 0x7f0200c3
			public const int warning = 2130837699;
			
			// aapt resource value: 0x7f0200c4
			public const int ico_wav = 2130837700;
			
			// aapt resource value: 0x7f0200c5
			public const int ico_xls = 2130837701;
			
			// aapt resource value: 0x7f0200c6
			public const int ico_xml = 2130837702;
			
			// aapt resource value: 0x7f0200c7
			public const int ico_zip = 2130837703;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f0c001e
			public const int LoginBtnLogin = 2131492894;
			
			// aapt resource value: 0x7f0c001b
			public const int txtLoginPwd = 2131492891;
			
			// aapt resource value: 0x7f0c001a
			public const int txtLoginUser = 2131492890;
			
			// aapt resource value: 0x7f0c001c
			public const int txtLogintPasswordRecover = 2131492892;
			
			// aapt resource value: 0x7f0c001d
			public const int cbLoginAutoLog = 2131492893;
			
			// aapt resource value: 0x7f0c0005
			public const int ibBackpath = 2131492869;
			
			// aapt resource value: 0x7f0c0027
			public const int banner_frame = 2131492903;
			
			// aapt resource value: 0x7f0c0028
			public const int banner_web_view = 2131492904;
			
			// aapt resource value: 0x7f0c0048
			public const int btn_shareFile = 2131492936;
			
			// aapt resource value: 0x7f0c0003
			public const int fileCheck = 2131492867;
			
			// aapt resource value: 0x7f0c004d
			public const int delete = 2131492941;
			
			// aapt resource value: 0x7f0c0052
			public const int host_delete_share = 2131492946;
			
			// aapt resource value: 0x7f0c004f
			public const int cut_file = 2131492943;
			
			// aapt resource value: 0x7f0c0054
			public const int host_cut_share = 2131492948;
			
			// aapt resource value: 0x7f0c0051
			public const int move_file = 2131492945;
			
			// aapt resource value: 0x7f0c004e
			public const int rename = 2131492942;
			
			// aapt resource value: 0x7f0c0053
			public const int host_rename_share = 2131492947;
			
			// aapt resource value: 0x7f0c0050
			public const int share_file = 2131492944;
			
			// aapt resource value: 0x7f0c0055
			public const int host_share = 2131492949;
			
			// aapt resource value: 0x7f0c0008
			public const int dialog_acept_b = 2131492872;
			
			// aapt resource value: 0x7f0c0009
			public const int dialog_cancel_b = 2131492873;
			
			// aapt resource value: 0x7f0c0007
			public const int dialog_input_text = 2131492871;

			// aapt resource value: 0x7f0c0004
			public const int faq_header_layout = 2131492868;
			
			// aapt resource value: 0x7f0c0012
			public const int buttonCancel = 2131492882;
			
			// aapt resource value: 0x7f0c0013
			public const int buttonCreate = 2131492883;
			
			// aapt resource value: 0x7f0c000d
			public const int buttonCreateFolder = 2131492877;
			
			// aapt resource value: 0x7f0c000e
			public const int buttonConfirm = 2131492878;
			
			// aapt resource value: 0x7f0c0011
			public const int fdEditTextFile = 2131492881;
			
			// aapt resource value: 0x7f0c000f
			public const int layoutCreate = 2131492879;
			
			// aapt resource value: 0x7f0c000b
			public const int fdLinearLayoutList = 2131492875;
			
			// aapt resource value: 0x7f0c000c
			public const int layoutSelect = 2131492876;
			
			// aapt resource value: 0x7f0c0015
			public const int filemanagerrowimage1 = 2131492885;
			
			// aapt resource value: 0x7f0c0016
			public const int filemanagerrowfilename = 2131492886;
			
			// aapt resource value: 0x7f0c0026
			public const int fragmentContainer = 2131492902;
			
			// aapt resource value: 0x7f0c002a
			public const int fragmentSearchListView = 2131492906;
			
			// aapt resource value: 0x7f0c0036
			public const int cs_btnCancelF = 2131492918;
			
			// aapt resource value: 0x7f0c0035
			public const int cs_btnUploadF = 2131492917;
			
			// aapt resource value: 0x7f0c0031
			public const int footer_upload_share = 2131492913;
			
			// aapt resource value: 0x7f0c005b
			public const int fragment2 = 2131492955;
			
			// aapt resource value: 0x7f0c0006
			public const int layout_tos_content = 2131492870;
			
			// aapt resource value: 0x7f0c0023
			public const int imageView1 = 2131492899;
			
			// aapt resource value: 0x7f0c0000
			public const int fileImage = 2131492864;
			
			// aapt resource value: 0x7f0c0022
			public const int linearLayout1 = 2131492898;
			
			// aapt resource value: 0x7f0c001f
			public const int login_footer_layout = 2131492895;
			
			// aapt resource value: 0x7f0c0017
			public const int login_header_layout = 2131492887;
			
			// aapt resource value: 0x7f0c0020
			public const int LoginBtnHelp = 2131492896;
			
			// aapt resource value: 0x7f0c0021
			public const int txtLoginHelp = 2131492897;
			
			// aapt resource value: 0x7f0c0018
			public const int login_icon = 2131492888;
			
			// aapt resource value: 0x7f0c0019
			public const int login_input_layout = 2131492889;
			
			// aapt resource value: 0x7f0c0029
			public const int webLoaderDocument = 2131492905;
			
			// aapt resource value: 0x7f0c0024
			public const int main_header_layout = 2131492900;
			
			// aapt resource value: 0x7f0c0033
			public const int main_icon = 2131492915;
			
			// aapt resource value: 0x7f0c0057
			public const int createFolder = 2131492951;
			
			// aapt resource value: 0x7f0c0056
			public const int refresh = 2131492950;
			
			// aapt resource value: 0x7f0c0059
			public const int metSearch = 2131492953;
			
			// aapt resource value: 0x7f0c005a
			public const int metSettings = 2131492954;
			
			// aapt resource value: 0x7f0c0058
			public const int uploadFile = 2131492952;
			
			// aapt resource value: 0x7f0c002b
			public const int image = 2131492907;
			
			// aapt resource value: 0x7f0c002e
			public const int progress_bar = 2131492910;
			
			// aapt resource value: 0x7f0c002d
			public const int progress_text = 2131492909;
			
			// aapt resource value: 0x7f0c002c
			public const int text = 2131492908;
			
			// aapt resource value: 0x7f0c0014
			public const int path = 2131492884;
			
			// aapt resource value: 0x7f0c005c
			public const int pathText = 2131492956;
			
			// aapt resource value: 0x7f0c0025
			public const int txtCurrentPath = 2131492901;

			// aapt resource value: 0x7f0c000a
			public const int relativeLayout01 = 2131492874;

			// aapt resource value: 0x7f0c003a
			public const int relativeTabContent = 2131492922;
			
			// aapt resource value: 0x7f0c003b
			public const int scrollTabContent = 2131492923;
			
			// aapt resource value: 0x7f0c002f
			public const int search_header_layout = 2131492911;
			
			// aapt resource value: 0x7f0c0030
			public const int search_icon = 2131492912;
			
			// aapt resource value: 0x7f0c0032
			public const int sendtocs_header_layout = 2131492914;
			
			// aapt resource value: 0x7f0c0034
			public const int cs_txtPath = 2131492916;
			
			// aapt resource value: 0x7f0c0045
			public const int btn_addContact = 2131492933;
			
			// aapt resource value: 0x7f0c0043
			public const int et_comentary = 2131492931;
			
			// aapt resource value: 0x7f0c0047
			public const int share_finish_btn = 2131492935;
			
			// aapt resource value: 0x7f0c003c
			public const int share_large_buttons = 2131492924;
			
			// aapt resource value: 0x7f0c0039
			public const int ll_tabHeader = 2131492921;
			
			// aapt resource value: 0x7f0c004a
			public const int share_main_icon = 2131492938;
			
			// aapt resource value: 0x7f0c0038
			public const int ll_share = 2131492920;
			
			// aapt resource value: 0x7f0c0041
			public const int et_password = 2131492929;
			
			// aapt resource value: 0x7f0c004b
			public const int swt_updateOrReadOnly = 2131492939;
			
			// aapt resource value: 0x7f0c003f
			public const int tbtn_updateOrReadOnly = 2131492927;
			
			// aapt resource value: 0x7f0c0044
			public const int lv_users = 2131492932;
			
			// aapt resource value: 0x7f0c003d
			public const int lv_settings = 2131492925;
			
			// aapt resource value: 0x7f0c0037
			public const int tbh_list = 2131492919;
			
			// aapt resource value: 0x7f0c0049
			public const int textView1 = 2131492937;
			
			// aapt resource value: 0x7f0c0046
			public const int textView2 = 2131492934;
			
			// aapt resource value: 0x7f0c0040
			public const int textView3 = 2131492928;
			
			// aapt resource value: 0x7f0c0042
			public const int textView4 = 2131492930;
			
			// aapt resource value: 0x7f0c003e
			public const int textView5 = 2131492926;
			
			// aapt resource value: 0x7f0c0010
			public const int textViewFilename = 2131492880;
			
			// aapt resource value: 0x7f0c004c
			public const int title = 2131492940;
			
			// aapt resource value: 0x7f0c0001
			public const int fileName = 2131492865;
			
			// aapt resource value: 0x7f0c0002
			public const int fileSize = 2131492866;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			// aapt resource value: 0x7f090000
			public const int faq_version = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int faq_version_multifrag = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int multiSize = 2131296258;
			
			// aapt resource value: 0x7f090003
			public const int privateSize = 2131296259;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f03000f
			public const int ContactBoxItem = 2130903055;
			
			// aapt resource value: 0x7f030000
			public const int FileTableRow2 = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int filelist_frame = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int layout_tos = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int index_frame = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int input_layout = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int listitem = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int layout_filemanager = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int layout_filemanager_row = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int Login = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int Main = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int download_progress_layout = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int SearchFileActivity_browse = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int LocationActivity_browse = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int ShareActivity_share = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int tab_indicator = 2130903054;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Menu {
			
			// aapt resource value: 0x7f0b0000
			public const int contextual_directory = 2131427328;
			
			// aapt resource value: 0x7f0b0001
			public const int contextual_file = 2131427329;
			
			// aapt resource value: 0x7f0b0002
			public const int directory_menu = 2131427330;
			
			// aapt resource value: 0x7f0b0003
			public const int MenuCloudStorage = 2131427331;
			
			// aapt resource value: 0x7f0b0004
			public const int contextual_root = 2131427332;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f0800a1
			public const int act_file_explorer_title = 2131230881;
			
			// aapt resource value: 0x7f0800ae
			public const int act_footer_intent_upload = 2131230894;
			
			// aapt resource value: 0x7f08000a
			public const int lo_faq_url = 2131230730;
			
			// aapt resource value: 0x7f0800ad
			public const int lo_cant_read_folder = 2131230893;
			
			// aapt resource value: 0x7f08001d
			public const int helpLink = 2131230749;
			
			// aapt resource value: 0x7f08001b
			public const int Checking = 2131230747;
			
			// aapt resource value: 0x7f08001a
			public const int act_login_processdialog_title = 2131230746;
			
			// aapt resource value: 0x7f08001c
			public const int LoginError = 2131230748;
			
			// aapt resource value: 0x7f080046
			public const int act_main_copy_holding = 2131230790;
			
			// aapt resource value: 0x7f080043
			public const int delete_single_file_msg = 2131230787;
			
			// aapt resource value: 0x7f080045
			public const int act_main_delete_negativeButton = 2131230789;
			
			// aapt resource value: 0x7f080044
			public const int delete_dialog_action = 2131230788;
			
			// aapt resource value: 0x7f080042
			public const int delete_title = 2131230786;
			
			// aapt resource value: 0x7f0800ba
			public const int dialog_button_no = 2131230906;
			
			// aapt resource value: 0x7f0800bb
			public const int dialog_button_yes = 2131230907;
			
			// aapt resource value: 0x7f0800bc
			public const int dialog_download_message = 2131230908;
			
			// aapt resource value: 0x7f0800bd
			public const int dialog_download_title = 2131230909;
			
			// aapt resource value: 0x7f080035
			public const int context_menu_title_directory = 2131230773;
			
			// aapt resource value: 0x7f08003a
			public const int act_main_dmenu_attach = 2131230778;
			
			// aapt resource value: 0x7f080038
			public const int act_main_dmenu_copy = 2131230776;
			
			// aapt resource value: 0x7f080036
			public const int act_main_dmenu_delete = 2131230774;
			
			// aapt resource value: 0x7f080039
			public const int act_main_dmenu_move = 2131230777;
			
			// aapt resource value: 0x7f08003b
			public const int act_main_dmenu_paste = 2131230779;
			
			// aapt resource value: 0x7f080037
			public const int act_main_dmenu_rename = 2131230775;
			
			// aapt resource value: 0x7f080027
			public const int no_local_file_exists_fmt = 2131230759;
			
			// aapt resource value: 0x7f080029
			public const int no_local_file_exists_cancel = 2131230761;
			
			// aapt resource value: 0x7f080028
			public const int no_local_file_exists_download = 2131230760;
			
			// aapt resource value: 0x7f080026
			public const int no_local_file_exists_title = 2131230758;
			
			// aapt resource value: 0x7f08003c
			public const int context_menu_title_file = 2131230780;
			
			// aapt resource value: 0x7f080041
			public const int act_main_fmenu_attach = 2131230785;
			
			// aapt resource value: 0x7f08003f
			public const int act_main_fmenu_copy = 2131230783;
			
			// aapt resource value: 0x7f08003d
			public const int act_main_fmenu_delete = 2131230781;
			
			// aapt resource value: 0x7f080040
			public const int act_main_fmenu_move = 2131230784;
			
			// aapt resource value: 0x7f08003e
			public const int act_main_fmenu_rename = 2131230782;
			
			// aapt resource value: 0x7f080052
			public const int ExitApp = 2131230802;
			
			// aapt resource value: 0x7f080033
			public const int act_main_menu_help = 2131230771;
			
			// aapt resource value: 0x7f080034
			public const int act_main_menu_multiselect = 2131230772;
			
			// aapt resource value: 0x7f08002a
			public const int act_main_menu_newdir = 2131230762;
			
			// aapt resource value: 0x7f08002e
			public const int act_main_menu_refresh = 2131230766;
			
			// aapt resource value: 0x7f08002c
			public const int act_main_menu_search = 2131230764;
			
			// aapt resource value: 0x7f08002d
			public const int act_main_menu_settings = 2131230765;
			
			// aapt resource value: 0x7f08002f
			public const int act_main_menu_upload = 2131230767;
			
			// aapt resource value: 0x7f08004a
			public const int dir_exists_msg = 2131230794;
			
			// aapt resource value: 0x7f08004b
			public const int dir_exists_title = 2131230795;
			
			// aapt resource value: 0x7f080049
			public const int create_title = 2131230793;
			
			// aapt resource value: 0x7f08002b
			public const int act_main_mkdir_toastforbiden = 2131230763;
			
			// aapt resource value: 0x7f080051
			public const int act_main_multiselect_off = 2131230801;
			
			// aapt resource value: 0x7f080053
			public const int new_folder_default_name = 2131230803;
			
			// aapt resource value: 0x7f08004d
			public const int act_main_rename_positiveButton = 2131230797;
			
			// aapt resource value: 0x7f08004c
			public const int rename_title = 2131230796;
			
			// aapt resource value: 0x7f0800be
			public const int str_ok = 2131230910;
			
			// aapt resource value: 0x7f0800bf
			public const int string_cancel = 2131230911;
			
			// aapt resource value: 0x7f0800c0
			public const int string_clouds = 2131230912;
			
			// aapt resource value: 0x7f08004f
			public const int act_main_search_message = 2131230799;
			
			// aapt resource value: 0x7f080050
			public const int act_main_search_positiveButton = 2131230800;
			
			// aapt resource value: 0x7f08004e
			public const int act_main_search_title = 2131230798;
			
			// aapt resource value: 0x7f080031
			public const int file_exists_msg = 2131230769;
			
			// aapt resource value: 0x7f080032
			public const int file_exists_title = 2131230770;
			
			// aapt resource value: 0x7f080048
			public const int continue_dialog_action = 2131230792;
			
			// aapt resource value: 0x7f080047
			public const int upload_title = 2131230791;
			
			// aapt resource value: 0x7f080030
			public const int act_main_upload_toastforbiden = 2131230768;
			
			// aapt resource value: 0x7f0800aa
			public const int act_search_hint = 2131230890;
			
			// aapt resource value: 0x7f0800a9
			public const int act_search_label = 2131230889;
			
			// aapt resource value: 0x7f0800ac
			public const int act_search_no_results = 2131230892;
			
			// aapt resource value: 0x7f0800ab
			public const int act_search_title = 2131230891;
			
			// aapt resource value: 0x7f080077
			public const int act_settings_Maintitle = 2131230839;
			
			// aapt resource value: 0x7f08009d
			public const int act_share_btn_text = 2131230877;
			
			// aapt resource value: 0x7f08009e
			public const int string_contact = 2131230878;
			
			// aapt resource value: 0x7f08009f
			public const int string_contact_delete = 2131230879;
			
			// aapt resource value: 0x7f08009c
			public const int act_share_comentary = 2131230876;
			
			// aapt resource value: 0x7f080094
			public const int string_contactlist = 2131230868;
			
			// aapt resource value: 0x7f0800a0
			public const int title_add_email = 2131230880;
			
			// aapt resource value: 0x7f0800c6
			public const int title_download_confirm = 2131230918;
			
			// aapt resource value: 0x7f0800c7
			public const int title_fileExists = 2131230919;
			
			// aapt resource value: 0x7f080093
			public const int act_share_menu_add = 2131230867;
			
			// aapt resource value: 0x7f08008f
			public const int string_phonebook = 2131230863;
			
			// aapt resource value: 0x7f08008e
			public const int string_email = 2131230862;
			
			// aapt resource value: 0x7f0800c1
			public const int string_hidden_dir = 2131230913;
			
			// aapt resource value: 0x7f080090
			public const int string_member = 2131230864;
			
			// aapt resource value: 0x7f0800c2
			public const int string_no = 2131230914;
			
			// aapt resource value: 0x7f0800c3
			public const int string_ok = 2131230915;
			
			// aapt resource value: 0x7f0800c4
			public const int string_parent_dir = 2131230916;
			
			// aapt resource value: 0x7f080091
			public const int act_share_menu_search = 2131230865;
			
			// aapt resource value: 0x7f080092
			public const int act_share_menu_settings = 2131230866;
			
			// aapt resource value: 0x7f08008d
			public const int act_share_menu_share_with = 2131230861;
			
			// aapt resource value: 0x7f080095
			public const int title_add_contact = 2131230869;
			
			// aapt resource value: 0x7f08009b
			public const int act_share_password = 2131230875;
			
			// aapt resource value: 0x7f08009a
			public const int act_share_readonly = 2131230874;
			
			// aapt resource value: 0x7f08008b
			public const int string_settings = 2131230859;
			
			// aapt resource value: 0x7f080097
			public const int title_ShareActivity_doingShare = 2131230871;
			
			// aapt resource value: 0x7f080096
			public const int title_ShareActivity = 2131230870;
			
			// aapt resource value: 0x7f080099
			public const int error_share_faile = 2131230873;
			
			// aapt resource value: 0x7f080098
			public const int info_ShareActivity_success = 2131230872;
			
			// aapt resource value: 0x7f08008a
			public const int string_users = 2131230858;
			
			// aapt resource value: 0x7f0800c5
			public const int string_yes = 2131230917;
			
			// aapt resource value: 0x7f0800af
			public const int act_title_intent_upload = 2131230895;
			
			// aapt resource value: 0x7f08000b
			public const int ads_server = 2131230731;
			
			// aapt resource value: 0x7f0800b1
			public const int Accept = 2131230897;
			
			// aapt resource value: 0x7f080000
			public const int app_name = 2131230720;
			
			// aapt resource value: 0x7f080056
			public const int class_eventhandler_copy_holding = 2131230806;
			
			// aapt resource value: 0x7f080069
			public const int dialog_notification_creating_directory = 2131230825;
			
			// aapt resource value: 0x7f080068
			public const int class_eventhandler_createdir_title = 2131230824;
			
			// aapt resource value: 0x7f080057
			public const int class_eventhandler_delete_message = 2131230807;
			
			// aapt resource value: 0x7f080058
			public const int class_eventhandler_delete_positiveButton = 2131230808;
			
			// aapt resource value: 0x7f080065
			public const int dialog_notification_deleting = 2131230821;
			
			// aapt resource value: 0x7f080064
			public const int class_eventhandler_deleting_title = 2131230820;
			
			// aapt resource value: 0x7f08005e
			public const int class_eventhandler_download_message = 2131230814;
			
			// aapt resource value: 0x7f08005d
			public const int dialog_progress_title = 2131230813;
			
			// aapt resource value: 0x7f08005f
			public const int class_eventhandler_downloadfinish_message = 2131230815;
			
			// aapt resource value: 0x7f080072
			public const int notification_no_handler = 2131230834;
			
			// aapt resource value: 0x7f080071
			public const int class_eventhandler_html_toastnok = 2131230833;
			
			// aapt resource value: 0x7f080054
			public const int class_eventhandler_label_capacity = 2131230804;
			
			// aapt resource value: 0x7f080074
			public const int dialog_result_directory_created_err = 2131230836;
			
			// aapt resource value: 0x7f080073
			public const int dialog_result_directory_created_ok = 2131230835;
			
			// aapt resource value: 0x7f08005c
			public const int dialog_notification_moving_file = 2131230812;
			
			// aapt resource value: 0x7f08005b
			public const int class_eventhandler_move_title = 2131230811;
			
			// aapt resource value: 0x7f08006e
			public const int dialog_result_move_err = 2131230830;
			
			// aapt resource value: 0x7f08006f
			public const int dialog_result_moved_ok = 2131230831;
			
			// aapt resource value: 0x7f080070
			public const int class_eventhandler_pdf_toastnok = 2131230832;
			
			// aapt resource value: 0x7f08006b
			public const int dialog_notification_renaming = 2131230827;
			
			// aapt resource value: 0x7f08006a
			public const int class_eventhandler_rename_title = 2131230826;
			
			// aapt resource value: 0x7f080076
			public const int dialog_result_rename_err = 2131230838;
			
			// aapt resource value: 0x7f080075
			public const int dialog_result_rename_ok = 2131230837;
			
			// aapt resource value: 0x7f08005a
			public const int class_eventhandler_search_message = 2131230810;
			
			// aapt resource value: 0x7f080059
			public const int class_eventhandler_search_title = 2131230809;
			
			// aapt resource value: 0x7f08006c
			public const int class_eventhandler_search_toastnok = 2131230828;
			
			// aapt resource value: 0x7f08006d
			public const int class_eventhandler_search_toastok = 2131230829;
			
			// aapt resource value: 0x7f080067
			public const int class_eventhandler_sync_message = 2131230823;
			
			// aapt resource value: 0x7f080066
			public const int class_eventhandler_sync_title = 2131230822;
			
			// aapt resource value: 0x7f080061
			public const int notification_upload_start = 2131230817;
			
			// aapt resource value: 0x7f080055
			public const int uploadFile = 2131230805;
			
			// aapt resource value: 0x7f080060
			public const int class_eventhandler_upload_title = 2131230816;
			
			// aapt resource value: 0x7f0800b8
			public const int content_download_confirm = 2131230904;
			
			// aapt resource value: 0x7f0800b9
			public const int content_fileExists = 2131230905;
			
			// aapt resource value: 0x7f080063
			public const int notification_upload_error = 2131230819;
			
			// aapt resource value: 0x7f080062
			public const int notification_upload_finished = 2131230818;
			
			// aapt resource value: 0x7f080008
			public const int appWSPublicPath = 2131230728;

			// aapt resource value: 0x7f080009
			public const int appWSPrivatePath = 2131230729;
			
			// aapt resource value: 0x7f0800b6
			public const int helpfilename = 2131230902;
			
			// aapt resource value: 0x7f08000c
			public const int faq_server = 2131230732;
			
			// aapt resource value: 0x7f0800b2
			public const int int_file_explorer = 2131230898;
			
			// aapt resource value: 0x7f0800b3
			public const int int_share_media = 2131230899;

			// aapt resource value: 0x7f0800a8
			public const int lo_faq_title = 2131230888;
			
			// aapt resource value: 0x7f080020
			public const int cancel_dialog_action = 2131230752;
			
			// aapt resource value: 0x7f08001f
			public const int lo_input_create = 2131230751;
			
			// aapt resource value: 0x7f08001e
			public const int ok_dialog_action = 2131230750;
			
			// aapt resource value: 0x7f0800a5
			public const int lo_localfile_cancel = 2131230885;
			
			// aapt resource value: 0x7f0800a6
			public const int lo_localfile_create = 2131230886;
			
			// aapt resource value: 0x7f0800a4
			public const int lo_localfile_file_name = 2131230884;
			
			// aapt resource value: 0x7f0800a2
			public const int lo_localfile_nnew = 2131230882;
			
			// aapt resource value: 0x7f0800a7
			public const int lo_localfile_no_data = 2131230887;
			
			// aapt resource value: 0x7f0800a3
			public const int lo_localfile_select = 2131230883;
			
			// aapt resource value: 0x7f080014
			public const int lo_login_Info = 2131230740;
			
			// aapt resource value: 0x7f080013
			public const int lo_login_LoginBt = 2131230739;
			
			// aapt resource value: 0x7f080010
			public const int lo_login_LoginHint = 2131230736;
			
			// aapt resource value: 0x7f08000e
			public const int lo_login_LoginTx = 2131230734;
			
			// aapt resource value: 0x7f080011
			public const int lo_login_PwdHint = 2131230737;
			
			// aapt resource value: 0x7f08000f
			public const int lo_login_PwdTx = 2131230735;
			
			// aapt resource value: 0x7f080012
			public const int lo_login_SaveCb = 2131230738;
			
			// aapt resource value: 0x7f08000d
			public const int lo_login_Title = 2131230733;
			
			// aapt resource value: 0x7f080017
			public const int lo_login_recover_email = 2131230743;
			
			// aapt resource value: 0x7f080018
			public const int LoginResetedPwd = 2131230744;
			
			// aapt resource value: 0x7f080019
			public const int LoginResetedPwdError = 2131230745;
			
			// aapt resource value: 0x7f080016
			public const int LoginPwdRemind = 2131230742;
			
			// aapt resource value: 0x7f080015
			public const int LoginResetPwdCheck = 2131230741;
			
			// aapt resource value: 0x7f080025
			public const int lo_main_NoContent = 2131230757;
			
			// aapt resource value: 0x7f080021
			public const int lo_main_hidden_attach = 2131230753;
			
			// aapt resource value: 0x7f080023
			public const int lo_main_hidden_copy = 2131230755;
			
			// aapt resource value: 0x7f080022
			public const int lo_main_hidden_delete = 2131230754;
			
			// aapt resource value: 0x7f080024
			public const int lo_main_hidden_move = 2131230756;
			
			// aapt resource value: 0x7f08007e
			public const int lo_settings_AutoConnectDetails = 2131230846;
			
			// aapt resource value: 0x7f08007d
			public const int lo_settings_AutoConnectTitle = 2131230845;
			
			// aapt resource value: 0x7f080078
			public const int lo_settings_LoginTitle = 2131230840;
			
			// aapt resource value: 0x7f080084
			public const int lo_settings_PrivateQuota = 2131230852;
			
			// aapt resource value: 0x7f080086
			public const int preferences_quota_pattern = 2131230854;
			
			// aapt resource value: 0x7f080083
			public const int lo_settings_Quota_title = 2131230851;
			
			// aapt resource value: 0x7f08007c
			public const int lo_settings_SavePwdDetails = 2131230844;
			
			// aapt resource value: 0x7f08007b
			public const int lo_settings_SavePwdTitle = 2131230843;
			
			// aapt resource value: 0x7f08007a
			public const int lo_settings_SaveUserDetails = 2131230842;
			
			// aapt resource value: 0x7f080079
			public const int lo_settings_SaveUserTitle = 2131230841;
			
			// aapt resource value: 0x7f080085
			public const int lo_settings_SharedQuota = 2131230853;
			
			// aapt resource value: 0x7f080081
			public const int lo_settings_SortDetails = 2131230849;
			
			// aapt resource value: 0x7f08007f
			public const int lo_settings_SortMainTitle = 2131230847;
			
			// aapt resource value: 0x7f080082
			public const int lo_settings_SortOptions_title = 2131230850;
			
			// aapt resource value: 0x7f080080
			public const int lo_settings_SortTitle = 2131230848;
			
			// aapt resource value: 0x7f080088
			public const int lo_settings_faq_title = 2131230856;
			
			// aapt resource value: 0x7f080087
			public const int lo_settings_other_title = 2131230855;
			
			// aapt resource value: 0x7f08008c
			public const int lo_share_NoContent = 2131230860;
			
			// aapt resource value: 0x7f080089
			public const int lo_share_Title = 2131230857;
			
			// aapt resource value: 0x7f0800b7
			public const int location = 2131230903;
			
			// aapt resource value: 0x7f0800b0
			public const int pref_version_title = 2131230896;
			
			// aapt resource value: 0x7f080001
			public const int privateFolderName = 2131230721;
			
			// aapt resource value: 0x7f0800b4
			public const int readonly_no = 2131230900;
			
			// aapt resource value: 0x7f0800b5
			public const int readonly_yes = 2131230901;
			
			// aapt resource value: 0x7f080002
			public const int publicFolderName = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int publicWithMeFolderName = 2131230723;
			
			// aapt resource value: 0x7f080004
			public const int privateFolderDescription = 2131230724;
			
			// aapt resource value: 0x7f080005
			public const int publicFolderDescription = 2131230725;
			
			// aapt resource value: 0x7f080006
			public const int publicWithmeFolderDescription = 2131230726;
			
			// aapt resource value: 0x7f080007
			public const int directory_back = 2131230727;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {

			// aapt resource value: 0x7f0a000e
			public const int ActionBarSolidBottomCALTETIX = 2131361806;
			
			// aapt resource value: 0x7f0a000d
			public const int ActionBarSolidCALTETIX = 2131361805;
			
			// aapt resource value: 0x7f0a0012
			public const int ActionBarTabStyleCALTETIX = 2131361810;
			
			// aapt resource value: 0x7f0a000f
			public const int ActionBarTransparentCALTETIX = 2131361807;
			
			// aapt resource value: 0x7f0a0003
			public const int ButtonCALTETIX = 2131361795;
			
			// aapt resource value: 0x7f0a0001
			public const int CheckBoxCALTETIX = 2131361793;
			
			// aapt resource value: 0x7f0a0015
			public const int DialogWindowTitleCALTETIX = 2131361813;
			
			// aapt resource value: 0x7f0a0014
			public const int DropDownItemCALTETIX = 2131361812;
			
			// aapt resource value: 0x7f0a0013
			public const int DropDownNavCALTETIX = 2131361811;
			
			// aapt resource value: 0x7f0a0000
			public const int EditTextCALTETIX = 2131361792;
			
			// aapt resource value: 0x7f0a0004
			public const int ImageButtonCALTETIX = 2131361796;
			
			// aapt resource value: 0x7f0a0011
			public const int ListViewDropDownCALTETIX = 2131361809;
			
			// aapt resource value: 0x7f0a000b
			public const int ListViewCALTETIX = 2131361803;
			
			// aapt resource value: 0x7f0a000c
			public const int ListViewCALTETIX_White = 2131361804;
			
			// aapt resource value: 0x7f0a0010
			public const int PopupMenuCALTETIX = 2131361808;
			
			// aapt resource value: 0x7f0a0008
			public const int ProgressBarCALTETIX = 2131361800;
			
			// aapt resource value: 0x7f0a0002
			public const int RadioButtonCALTETIX = 2131361794;
			
			// aapt resource value: 0x7f0a0009
			public const int SeekBarCALTETIX = 2131361801;
			
			// aapt resource value: 0x7f0a0007
			public const int SpinnerItemCALTETIX = 2131361799;
			
			// aapt resource value: 0x7f0a0005
			public const int SpinnerCALTETIX = 2131361797;
			
			// aapt resource value: 0x7f0a0006
			public const int SpinnerCALTETIX_DropDown = 2131361798;
			
			// aapt resource value: 0x7f0a0017
			public const int TabWidgetCALTETIX = 2131361815;
			
			// aapt resource value: 0x7f0a0016
			public const int TextAppearanceDialogCALTETIX = 2131361814;
			
			// aapt resource value: 0x7f0a0018
			public const int Theme_Caltetix = 2131361816;
			
			// aapt resource value: 0x7f0a001a
			public const int Theme_Caltetix_Dialog = 2131361818;
			
			// aapt resource value: 0x7f0a001b
			public const int Theme_Caltetix_Dialog_Alert = 2131361819;
			
			// aapt resource value: 0x7f0a001c
			public const int Theme_Caltetix_Widget = 2131361820;
			
			// aapt resource value: 0x7f0a0019
			public const int Theme_Splash = 2131361817;
			
			// aapt resource value: 0x7f0a000a
			public const int ToggleCALTETIX = 2131361802;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public class Xml {
			
			// aapt resource value: 0x7f050000
			public const int Preferences = 2131034112;

			// aapt resource value: 0x7f050001
			public const int searchable = 2131034113;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
