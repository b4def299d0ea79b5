#pragma warning disable 1591

namespace QuitSmoking2018.Droid {
	
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		public class Drawable {
			
			public const int icon = 2130837600;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			public const int ALT = 2131624060;
			
			public const int CTRL = 2131624061;
			
			public const int FUNCTION = 2131624062;
			
			public const int META = 2131624063;
			
			public const int SHIFT = 2131624064;
			
			public const int SYM = 2131624065;
			
			public const int accessibility_action_clickable_span = 2131623964;
			
			public const int accessibility_custom_action_0 = 2131623965;
			
			public const int accessibility_custom_action_1 = 2131623966;
			
			public const int accessibility_custom_action_10 = 2131623967;
			
			public const int accessibility_custom_action_11 = 2131623968;
			
			public const int accessibility_custom_action_12 = 2131623969;
			
			public const int accessibility_custom_action_13 = 2131623970;
			
			public const int accessibility_custom_action_14 = 2131623971;
			
			public const int accessibility_custom_action_15 = 2131623972;
			
			public const int accessibility_custom_action_16 = 2131623973;
			
			public const int accessibility_custom_action_17 = 2131623974;
			
			public const int accessibility_custom_action_18 = 2131623975;
			
			public const int accessibility_custom_action_19 = 2131623976;
			
			public const int accessibility_custom_action_2 = 2131623977;
			
			public const int accessibility_custom_action_20 = 2131623978;
			
			public const int accessibility_custom_action_21 = 2131623979;
			
			public const int accessibility_custom_action_22 = 2131623980;
			
			public const int accessibility_custom_action_23 = 2131623981;
			
			public const int accessibility_custom_action_24 = 2131623982;
			
			public const int accessibility_custom_action_25 = 2131623983;
			
			public const int accessibility_custom_action_26 = 2131623984;
			
			public const int accessibility_custom_action_27 = 2131623985;
			
			public const int accessibility_custom_action_28 = 2131623986;
			
			public const int accessibility_custom_action_29 = 2131623987;
			
			public const int accessibility_custom_action_3 = 2131623988;
			
			public const int accessibility_custom_action_30 = 2131623989;
			
			public const int accessibility_custom_action_31 = 2131623990;
			
			public const int accessibility_custom_action_4 = 2131623991;
			
			public const int accessibility_custom_action_5 = 2131623992;
			
			public const int accessibility_custom_action_6 = 2131623993;
			
			public const int accessibility_custom_action_7 = 2131623994;
			
			public const int accessibility_custom_action_8 = 2131623995;
			
			public const int accessibility_custom_action_9 = 2131623996;
			
			public const int action0 = 2131624211;
			
			public const int action_bar = 2131624115;
			
			public const int action_bar_activity_content = 2131623944;
			
			public const int action_bar_container = 2131624114;
			
			public const int action_bar_root = 2131624110;
			
			public const int action_bar_spinner = 2131623945;
			
			public const int action_bar_subtitle = 2131624080;
			
			public const int action_bar_title = 2131624079;
			
			public const int action_container = 2131624208;
			
			public const int action_context_bar = 2131624116;
			
			public const int action_divider = 2131624215;
			
			public const int action_image = 2131624209;
			
			public const int action_menu_divider = 2131623946;
			
			public const int action_menu_presenter = 2131623947;
			
			public const int action_mode_bar = 2131624112;
			
			public const int action_mode_bar_stub = 2131624111;
			
			public const int action_mode_close_button = 2131624081;
			
			public const int action_text = 2131624210;
			
			public const int actions = 2131624224;
			
			public const int activity_chooser_view_content = 2131624082;
			
			public const int @add = 2131624040;
			
			public const int alertTitle = 2131624101;
			
			public const int all = 2131624074;
			
			public const int always = 2131624066;
			
			public const int @async = 2131624075;
			
			public const int auto = 2131624018;
			
			public const int beginning = 2131624058;
			
			public const int blocking = 2131624076;
			
			public const int bottom = 2131624022;
			
			public const int bottomtab_navarea = 2131624131;
			
			public const int bottomtab_tabbar = 2131624132;
			
			public const int browser_actions_header_text = 2131624134;
			
			public const int browser_actions_menu_item_icon = 2131624136;
			
			public const int browser_actions_menu_item_text = 2131624137;
			
			public const int browser_actions_menu_items = 2131624135;
			
			public const int browser_actions_menu_view = 2131624133;
			
			public const int buttonPanel = 2131624088;
			
			public const int cancel_action = 2131624212;
			
			public const int center = 2131624016;
			
			public const int center_horizontal = 2131624023;
			
			public const int center_vertical = 2131624024;
			
			public const int checkbox = 2131624108;
			
			public const int @checked = 2131624233;
			
			public const int chronometer = 2131624220;
			
			public const int clip_horizontal = 2131624071;
			
			public const int clip_vertical = 2131624072;
			
			public const int collapseActionView = 2131624067;
			
			public const int container = 2131624141;
			
			public const int content = 2131624104;
			
			public const int contentPanel = 2131624091;
			
			public const int coordinator = 2131624142;
			
			public const int custom = 2131624098;
			
			public const int customPanel = 2131624097;
			
			public const int decor_content_parent = 2131624113;
			
			public const int default_activity_button = 2131624085;
			
			public const int design_bottom_sheet = 2131624144;
			
			public const int design_menu_item_action_area = 2131624149;
			
			public const int design_menu_item_action_area_stub = 2131624148;
			
			public const int design_menu_item_text = 2131624147;
			
			public const int design_navigation_view = 2131624146;
			
			public const int dialog_button = 2131624138;
			
			public const int disableHome = 2131624050;
			
			public const int edit_query = 2131624117;
			
			public const int end = 2131624017;
			
			public const int end_padder = 2131624226;
			
			public const int enterAlways = 2131624010;
			
			public const int enterAlwaysCollapsed = 2131624011;
			
			public const int exitUntilCollapsed = 2131624012;
			
			public const int expand_activities_button = 2131624083;
			
			public const int expanded_menu = 2131624107;
			
			public const int fill = 2131624039;
			
			public const int fill_horizontal = 2131624073;
			
			public const int fill_vertical = 2131624025;
			
			public const int filled = 2131624046;
			
			public const int @fixed = 2131624037;
			
			public const int flyoutcontent_appbar = 2131624153;
			
			public const int flyoutcontent_recycler = 2131624154;
			
			public const int forever = 2131624077;
			
			public const int ghost_view = 2131623954;
			
			public const int ghost_view_holder = 2131623955;
			
			public const int group_divider = 2131624103;
			
			public const int home = 2131623948;
			
			public const int homeAsUp = 2131624051;
			
			public const int icon = 2131624087;
			
			public const int icon_group = 2131624225;
			
			public const int ifRoom = 2131624068;
			
			public const int image = 2131624084;
			
			public const int info = 2131624221;
			
			public const int italic = 2131624078;
			
			public const int item_touch_helper_previous_elevation = 2131623953;
			
			public const int labeled = 2131624019;
			
			public const int largeLabel = 2131624140;
			
			public const int left = 2131624026;
			
			public const int line1 = 2131623997;
			
			public const int line3 = 2131623998;
			
			public const int listMode = 2131624048;
			
			public const int list_item = 2131624086;
			
			public const int main_appbar = 2131624227;
			
			public const int main_tablayout = 2131624229;
			
			public const int main_toolbar = 2131624228;
			
			public const int main_viewpager = 2131624230;
			
			public const int masked = 2131624238;
			
			public const int media_actions = 2131624214;
			
			public const int message = 2131624130;
			
			public const int middle = 2131624059;
			
			public const int mini = 2131624033;
			
			public const int mr_art = 2131624188;
			
			public const int mr_cast_checkbox = 2131624175;
			
			public const int mr_cast_close_button = 2131624167;
			
			public const int mr_cast_divider = 2131624163;
			
			public const int mr_cast_group_icon = 2131624156;
			
			public const int mr_cast_group_name = 2131624158;
			
			public const int mr_cast_group_progress_bar = 2131624157;
			
			public const int mr_cast_header_name = 2131624164;
			
			public const int mr_cast_list = 2131624155;
			
			public const int mr_cast_meta_art = 2131624168;
			
			public const int mr_cast_meta_background = 2131624165;
			
			public const int mr_cast_meta_black_scrim = 2131624166;
			
			public const int mr_cast_meta_subtitle = 2131624170;
			
			public const int mr_cast_meta_title = 2131624169;
			
			public const int mr_cast_mute_button = 2131624161;
			
			public const int mr_cast_route_icon = 2131624172;
			
			public const int mr_cast_route_name = 2131624174;
			
			public const int mr_cast_route_progress_bar = 2131624173;
			
			public const int mr_cast_stop_button = 2131624171;
			
			public const int mr_cast_volume_layout = 2131624160;
			
			public const int mr_cast_volume_slider = 2131624162;
			
			public const int mr_chooser_list = 2131624177;
			
			public const int mr_chooser_route_desc = 2131624180;
			
			public const int mr_chooser_route_icon = 2131624178;
			
			public const int mr_chooser_route_name = 2131624179;
			
			public const int mr_chooser_title = 2131624176;
			
			public const int mr_close = 2131624185;
			
			public const int mr_control_divider = 2131624191;
			
			public const int mr_control_playback_ctrl = 2131624203;
			
			public const int mr_control_subtitle = 2131624206;
			
			public const int mr_control_title = 2131624205;
			
			public const int mr_control_title_container = 2131624204;
			
			public const int mr_custom_control = 2131624186;
			
			public const int mr_default_control = 2131624187;
			
			public const int mr_dialog_area = 2131624182;
			
			public const int mr_expandable_area = 2131624181;
			
			public const int mr_group_expand_collapse = 2131624207;
			
			public const int mr_group_volume_route_name = 2131624159;
			
			public const int mr_media_main_control = 2131624189;
			
			public const int mr_name = 2131624184;
			
			public const int mr_picker_close_button = 2131624197;
			
			public const int mr_picker_header_name = 2131624199;
			
			public const int mr_picker_list = 2131624198;
			
			public const int mr_picker_route_icon = 2131624200;
			
			public const int mr_picker_route_name = 2131624202;
			
			public const int mr_picker_route_progress_bar = 2131624201;
			
			public const int mr_playback_control = 2131624190;
			
			public const int mr_title_bar = 2131624183;
			
			public const int mr_volume_control = 2131624192;
			
			public const int mr_volume_group_list = 2131624193;
			
			public const int mr_volume_item_icon = 2131624195;
			
			public const int mr_volume_slider = 2131624196;
			
			public const int mtrl_child_content_container = 2131623936;
			
			public const int mtrl_internal_children_alpha_tag = 2131623937;
			
			public const int multiply = 2131624041;
			
			public const int navigation_header_container = 2131624145;
			
			public const int never = 2131624069;
			
			public const int none = 2131624030;
			
			public const int normal = 2131624034;
			
			public const int notification_background = 2131624223;
			
			public const int notification_main_column = 2131624217;
			
			public const int notification_main_column_container = 2131624216;
			
			public const int off = 2131624236;
			
			public const int on = 2131624235;
			
			public const int outline = 2131624047;
			
			public const int parallax = 2131624031;
			
			public const int parentPanel = 2131624090;
			
			public const int parent_matrix = 2131623956;
			
			public const int pin = 2131624032;
			
			public const int progress_circular = 2131623949;
			
			public const int progress_horizontal = 2131623950;
			
			public const int radio = 2131624109;
			
			public const int right = 2131624027;
			
			public const int right_icon = 2131624222;
			
			public const int right_side = 2131624218;
			
			public const int save_non_transition_alpha = 2131623957;
			
			public const int save_overlay_view = 2131623958;
			
			public const int screen = 2131624042;
			
			public const int scroll = 2131624013;
			
			public const int scrollIndicatorDown = 2131624096;
			
			public const int scrollIndicatorUp = 2131624092;
			
			public const int scrollView = 2131624093;
			
			public const int scrollable = 2131624038;
			
			public const int search_badge = 2131624119;
			
			public const int search_bar = 2131624118;
			
			public const int search_button = 2131624120;
			
			public const int search_close_btn = 2131624125;
			
			public const int search_edit_frame = 2131624121;
			
			public const int search_go_btn = 2131624127;
			
			public const int search_mag_icon = 2131624122;
			
			public const int search_plate = 2131624123;
			
			public const int search_src_text = 2131624124;
			
			public const int search_voice_btn = 2131624128;
			
			public const int select_dialog_listview = 2131624129;
			
			public const int selected = 2131624020;
			
			public const int shellcontent_appbar = 2131624231;
			
			public const int shellcontent_toolbar = 2131624232;
			
			public const int shortcut = 2131624105;
			
			public const int showCustom = 2131624052;
			
			public const int showHome = 2131624053;
			
			public const int showTitle = 2131624054;
			
			public const int sliding_tabs = 2131624151;
			
			public const int smallLabel = 2131624139;
			
			public const int snackbar_action = 2131623938;
			
			public const int snackbar_text = 2131623939;
			
			public const int snap = 2131624014;
			
			public const int snapMargins = 2131624015;
			
			public const int spacer = 2131624089;
			
			public const int split_action_bar = 2131623951;
			
			public const int src_atop = 2131624043;
			
			public const int src_in = 2131624044;
			
			public const int src_over = 2131624045;
			
			public const int start = 2131624028;
			
			public const int status_bar_latest_event_content = 2131624213;
			
			public const int stretch = 2131624036;
			
			public const int submenuarrow = 2131624106;
			
			public const int submit_area = 2131624126;
			
			public const int tabMode = 2131624049;
			
			public const int tag_accessibility_actions = 2131623999;
			
			public const int tag_accessibility_clickable_spans = 2131624000;
			
			public const int tag_accessibility_heading = 2131624001;
			
			public const int tag_accessibility_pane_title = 2131624002;
			
			public const int tag_screen_reader_focusable = 2131624003;
			
			public const int tag_transition_group = 2131624004;
			
			public const int tag_unhandled_key_event_manager = 2131624005;
			
			public const int tag_unhandled_key_listeners = 2131624006;
			
			public const int text = 2131624007;
			
			public const int text2 = 2131624008;
			
			public const int textSpacerNoButtons = 2131624095;
			
			public const int textSpacerNoTitle = 2131624094;
			
			public const int textStart = 2131624035;
			
			public const int text_input_password_toggle = 2131624150;
			
			public const int textinput_counter = 2131623940;
			
			public const int textinput_error = 2131623941;
			
			public const int textinput_helper_text = 2131623942;
			
			public const int time = 2131624219;
			
			public const int title = 2131624009;
			
			public const int titleDividerNoCustom = 2131624102;
			
			public const int title_template = 2131624100;
			
			public const int toolbar = 2131624152;
			
			public const int top = 2131624029;
			
			public const int topPanel = 2131624099;
			
			public const int touch_outside = 2131624143;
			
			public const int transition_current_scene = 2131623959;
			
			public const int transition_layout_save = 2131623960;
			
			public const int transition_position = 2131623961;
			
			public const int transition_scene_layoutid_cache = 2131623962;
			
			public const int transition_transform = 2131623963;
			
			public const int @unchecked = 2131624234;
			
			public const int uniform = 2131624056;
			
			public const int unlabeled = 2131624021;
			
			public const int up = 2131623952;
			
			public const int useLogo = 2131624055;
			
			public const int view_offset_helper = 2131623943;
			
			public const int visible = 2131624237;
			
			public const int volume_item_container = 2131624194;
			
			public const int withText = 2131624070;
			
			public const int wrap_content = 2131624057;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			public const int abc_config_activityDefaultDur = 2131492880;
			
			public const int abc_config_activityShortDur = 2131492881;
			
			public const int app_bar_elevation_anim_duration = 2131492871;
			
			public const int bottom_sheet_slide_duration = 2131492872;
			
			public const int cancel_button_image_alpha = 2131492869;
			
			public const int config_tooltipAnimTime = 2131492882;
			
			public const int design_snackbar_text_max_lines = 2131492870;
			
			public const int design_tab_indicator_anim_duration_ms = 2131492873;
			
			public const int google_play_services_version = 2131492884;
			
			public const int hide_password_duration = 2131492874;
			
			public const int mr_cast_volume_slider_layout_animation_duration_ms = 2131492864;
			
			public const int mtrl_btn_anim_delay_ms = 2131492875;
			
			public const int mtrl_btn_anim_duration_ms = 2131492876;
			
			public const int mtrl_chip_anim_duration = 2131492877;
			
			public const int mtrl_tab_indicator_anim_duration_ms = 2131492878;
			
			public const int mr_controller_volume_group_list_animation_duration_ms = 2131492865;
			
			public const int mr_controller_volume_group_list_fade_in_duration_ms = 2131492866;
			
			public const int mr_controller_volume_group_list_fade_out_duration_ms = 2131492867;
			
			public const int mr_update_routes_delay_ms = 2131492868;
			
			public const int show_password_duration = 2131492879;
			
			public const int status_bar_notification_info_maxnum = 2131492883;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Interpolator {
			
			public const int btn_checkbox_checked_mtrl_animation_interpolator_0 = 2131099648;
			
			public const int btn_checkbox_checked_mtrl_animation_interpolator_1 = 2131099649;
			
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_0 = 2131099650;
			
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_1 = 2131099651;
			
			public const int btn_radio_to_off_mtrl_animation_interpolator_0 = 2131099652;
			
			public const int btn_radio_to_on_mtrl_animation_interpolator_0 = 2131099653;
			
			public const int fast_out_slow_in = 2131099654;
			
			public const int mr_fast_out_slow_in = 2131099655;
			
			public const int mr_linear_out_slow_in = 2131099656;
			
			public const int mtrl_fast_out_linear_in = 2131099657;
			
			public const int mtrl_fast_out_slow_in = 2131099658;
			
			public const int mtrl_linear = 2131099659;
			
			public const int mtrl_linear_out_slow_in = 2131099660;
			
			static Interpolator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator() {
			}
		}
		
		public class Layout {
			
			public const int abc_action_bar_title_item = 2130903040;
			
			public const int abc_action_bar_up_container = 2130903041;
			
			public const int abc_action_menu_item_layout = 2130903042;
			
			public const int abc_action_menu_layout = 2130903043;
			
			public const int abc_action_mode_bar = 2130903044;
			
			public const int abc_action_mode_close_item_material = 2130903045;
			
			public const int abc_activity_chooser_view = 2130903046;
			
			public const int abc_activity_chooser_view_list_item = 2130903047;
			
			public const int abc_alert_dialog_button_bar_material = 2130903048;
			
			public const int abc_alert_dialog_material = 2130903049;
			
			public const int abc_alert_dialog_title_material = 2130903050;
			
			public const int abc_cascading_menu_item_layout = 2130903051;
			
			public const int abc_dialog_title_material = 2130903052;
			
			public const int abc_expanded_menu_layout = 2130903053;
			
			public const int abc_list_menu_item_checkbox = 2130903054;
			
			public const int abc_list_menu_item_icon = 2130903055;
			
			public const int abc_list_menu_item_layout = 2130903056;
			
			public const int abc_list_menu_item_radio = 2130903057;
			
			public const int abc_popup_menu_header_item_layout = 2130903058;
			
			public const int abc_popup_menu_item_layout = 2130903059;
			
			public const int abc_screen_content_include = 2130903060;
			
			public const int abc_screen_simple = 2130903061;
			
			public const int abc_screen_simple_overlay_action_mode = 2130903062;
			
			public const int abc_screen_toolbar = 2130903063;
			
			public const int abc_search_dropdown_item_icons_2line = 2130903064;
			
			public const int abc_search_view = 2130903065;
			
			public const int abc_select_dialog_material = 2130903066;
			
			public const int abc_tooltip = 2130903067;
			
			public const int BottomTabLayout = 2130903068;
			
			public const int browser_actions_context_menu_page = 2130903069;
			
			public const int browser_actions_context_menu_row = 2130903070;
			
			public const int custom_dialog = 2130903071;
			
			public const int design_bottom_navigation_item = 2130903072;
			
			public const int design_bottom_sheet_dialog = 2130903073;
			
			public const int design_layout_snackbar = 2130903074;
			
			public const int design_layout_snackbar_include = 2130903075;
			
			public const int design_layout_tab_icon = 2130903076;
			
			public const int design_layout_tab_text = 2130903077;
			
			public const int design_menu_item_action_area = 2130903078;
			
			public const int design_navigation_item = 2130903079;
			
			public const int design_navigation_item_header = 2130903080;
			
			public const int design_navigation_item_separator = 2130903081;
			
			public const int design_navigation_item_subheader = 2130903082;
			
			public const int design_navigation_menu = 2130903083;
			
			public const int design_navigation_menu_item = 2130903084;
			
			public const int design_text_input_password_icon = 2130903085;
			
			public const int FallbackTabbarDoNotUse = 2130903086;
			
			public const int FallbackToolbarDoNotUse = 2130903087;
			
			public const int FlyoutContent = 2130903088;
			
			public const int mr_cast_dialog = 2130903089;
			
			public const int mr_cast_group_item = 2130903090;
			
			public const int mr_cast_group_volume_item = 2130903091;
			
			public const int mr_cast_header_item = 2130903092;
			
			public const int mr_cast_media_metadata = 2130903093;
			
			public const int mr_cast_route_item = 2130903094;
			
			public const int mr_chooser_dialog = 2130903095;
			
			public const int mr_chooser_list_item = 2130903096;
			
			public const int mr_controller_material_dialog_b = 2130903097;
			
			public const int mr_controller_volume_item = 2130903098;
			
			public const int mr_picker_dialog = 2130903099;
			
			public const int mr_picker_header_item = 2130903100;
			
			public const int mr_picker_route_item = 2130903101;
			
			public const int mr_playback_control = 2130903102;
			
			public const int mr_volume_control = 2130903103;
			
			public const int mtrl_layout_snackbar = 2130903104;
			
			public const int mtrl_layout_snackbar_include = 2130903105;
			
			public const int notification_action = 2130903106;
			
			public const int notification_action_tombstone = 2130903107;
			
			public const int notification_media_action = 2130903108;
			
			public const int notification_media_cancel_action = 2130903109;
			
			public const int notification_template_big_media = 2130903110;
			
			public const int notification_template_big_media_custom = 2130903111;
			
			public const int notification_template_big_media_narrow = 2130903112;
			
			public const int notification_template_big_media_narrow_custom = 2130903113;
			
			public const int notification_template_custom_big = 2130903114;
			
			public const int notification_template_icon_group = 2130903115;
			
			public const int notification_template_lines_media = 2130903116;
			
			public const int notification_template_media = 2130903117;
			
			public const int notification_template_media_custom = 2130903118;
			
			public const int notification_template_part_chronometer = 2130903119;
			
			public const int notification_template_part_time = 2130903120;
			
			public const int RootLayout = 2130903121;
			
			public const int select_dialog_item_material = 2130903122;
			
			public const int select_dialog_multichoice_material = 2130903123;
			
			public const int select_dialog_singlechoice_material = 2130903124;
			
			public const int ShellContent = 2130903125;
			
			public const int support_simple_spinner_dropdown_item = 2130903126;
			
			public const int Tabbar = 2130903127;
			
			public const int Toolbar = 2130903128;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Raw {
			
			public const int tone1 = 2131165184;
			
			public const int tone2 = 2131165185;
			
			public const int tone3 = 2131165186;
			
			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
		
		public class String {
			
			public const int abc_action_bar_home_description = 2131230757;
			
			public const int abc_action_bar_up_description = 2131230758;
			
			public const int abc_action_menu_overflow_description = 2131230759;
			
			public const int abc_action_mode_done = 2131230760;
			
			public const int abc_activity_chooser_view_see_all = 2131230761;
			
			public const int abc_activitychooserview_choose_application = 2131230762;
			
			public const int abc_capital_off = 2131230763;
			
			public const int abc_capital_on = 2131230764;
			
			public const int abc_menu_alt_shortcut_label = 2131230765;
			
			public const int abc_menu_ctrl_shortcut_label = 2131230766;
			
			public const int abc_menu_delete_shortcut_label = 2131230767;
			
			public const int abc_menu_enter_shortcut_label = 2131230768;
			
			public const int abc_menu_function_shortcut_label = 2131230769;
			
			public const int abc_menu_meta_shortcut_label = 2131230770;
			
			public const int abc_menu_shift_shortcut_label = 2131230771;
			
			public const int abc_menu_space_shortcut_label = 2131230772;
			
			public const int abc_menu_sym_shortcut_label = 2131230773;
			
			public const int abc_prepend_shortcut_label = 2131230774;
			
			public const int abc_search_hint = 2131230775;
			
			public const int abc_searchview_description_clear = 2131230776;
			
			public const int abc_searchview_description_query = 2131230777;
			
			public const int abc_searchview_description_search = 2131230778;
			
			public const int abc_searchview_description_submit = 2131230779;
			
			public const int abc_searchview_description_voice = 2131230780;
			
			public const int abc_shareactionprovider_share_with = 2131230781;
			
			public const int abc_shareactionprovider_share_with_application = 2131230782;
			
			public const int abc_toolbar_collapse_description = 2131230783;
			
			public const int appbar_scrolling_view_behavior = 2131230744;
			
			public const int bottom_sheet_behavior = 2131230745;
			
			public const int character_counter_content_description = 2131230746;
			
			public const int character_counter_pattern = 2131230747;
			
			public const int common_google_play_services_unknown_issue = 2131230786;
			
			public const int fab_transformation_scrim_behavior = 2131230748;
			
			public const int fab_transformation_sheet_behavior = 2131230749;
			
			public const int hide_bottom_view_on_scroll_behavior = 2131230750;
			
			public const int mr_button_content_description = 2131230720;
			
			public const int mr_cast_button_connected = 2131230721;
			
			public const int mr_cast_button_connecting = 2131230722;
			
			public const int mr_cast_button_disconnected = 2131230723;
			
			public const int mr_cast_dialog_title_view_placeholder = 2131230724;
			
			public const int mr_chooser_searching = 2131230725;
			
			public const int mr_chooser_title = 2131230726;
			
			public const int mr_controller_album_art = 2131230727;
			
			public const int mr_controller_casting_screen = 2131230728;
			
			public const int mr_controller_close_description = 2131230729;
			
			public const int mr_controller_collapse_group = 2131230730;
			
			public const int mr_controller_disconnect = 2131230731;
			
			public const int mr_controller_expand_group = 2131230732;
			
			public const int mr_controller_no_info_available = 2131230733;
			
			public const int mr_controller_no_media_selected = 2131230734;
			
			public const int mr_controller_pause = 2131230735;
			
			public const int mr_controller_play = 2131230736;
			
			public const int mr_controller_stop = 2131230737;
			
			public const int mr_controller_stop_casting = 2131230738;
			
			public const int mr_controller_volume_slider = 2131230739;
			
			public const int mr_dialog_groupable_header = 2131230740;
			
			public const int mr_dialog_transferable_header = 2131230741;
			
			public const int mr_system_route_name = 2131230742;
			
			public const int mr_user_route_category_name = 2131230743;
			
			public const int mtrl_chip_close_icon_content_description = 2131230751;
			
			public const int overflow_tab_title = 2131230787;
			
			public const int search_menu_title = 2131230784;
			
			public const int status_bar_notification_info_overflow = 2131230785;
			
			public const int password_toggle_content_description = 2131230752;
			
			public const int path_password_eye = 2131230753;
			
			public const int path_password_eye_mask_strike_through = 2131230754;
			
			public const int path_password_eye_mask_visible = 2131230755;
			
			public const int path_password_strike_through = 2131230756;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			public const int MainTheme = 2131361792;
			
			public const int splashscreen = 2131361793;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
