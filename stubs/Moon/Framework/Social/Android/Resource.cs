// Stand-in for the Moon engine's Android social library resource ids, which the app's Resource.UpdateIdValues fills in at start-up.
namespace Moon.Framework.Social.Android
{
	public partial class Resource
	{
		/// <summary>
		/// Each id here stays 0 until something assigns it; the library's generated Resource class
		/// starts each field at its build-time value.
		/// </summary>
		public class Attribute
		{
			public static int buttonSize;
			public static int circleCrop;
			public static int colorScheme;
			public static int font;
			public static int fontProviderAuthority;
			public static int fontProviderCerts;
			public static int fontProviderFetchStrategy;
			public static int fontProviderFetchTimeout;
			public static int fontProviderPackage;
			public static int fontProviderQuery;
			public static int fontStyle;
			public static int fontWeight;
			public static int imageAspectRatio;
			public static int imageAspectRatioAdjust;
			public static int scopeUris;
		}

		public class Boolean
		{
			public static int abc_action_bar_embed_tabs;
		}

		public class Color
		{
			public static int common_google_signin_btn_text_dark;
			public static int common_google_signin_btn_text_dark_default;
			public static int common_google_signin_btn_text_dark_disabled;
			public static int common_google_signin_btn_text_dark_focused;
			public static int common_google_signin_btn_text_dark_pressed;
			public static int common_google_signin_btn_text_light;
			public static int common_google_signin_btn_text_light_default;
			public static int common_google_signin_btn_text_light_disabled;
			public static int common_google_signin_btn_text_light_focused;
			public static int common_google_signin_btn_text_light_pressed;
			public static int common_google_signin_btn_tint;
			public static int notification_action_color_filter;
			public static int notification_icon_bg_color;
			public static int ripple_material_light;
			public static int secondary_text_default_material_light;
		}

		public class Dimension
		{
			public static int compat_button_inset_horizontal_material;
			public static int compat_button_inset_vertical_material;
			public static int compat_button_padding_horizontal_material;
			public static int compat_button_padding_vertical_material;
			public static int compat_control_corner_material;
			public static int notification_action_icon_size;
			public static int notification_action_text_size;
			public static int notification_big_circle_margin;
			public static int notification_content_margin_start;
			public static int notification_large_icon_height;
			public static int notification_large_icon_width;
			public static int notification_main_column_padding_top;
			public static int notification_media_narrow_margin;
			public static int notification_right_icon_size;
			public static int notification_right_side_padding_top;
			public static int notification_small_icon_background_padding;
			public static int notification_small_icon_size_as_large;
			public static int notification_subtext_size;
			public static int notification_top_pad;
			public static int notification_top_pad_large_text;
		}

		public class Drawable
		{
			public static int common_full_open_on_phone;
			public static int common_google_signin_btn_icon_dark;
			public static int common_google_signin_btn_icon_dark_focused;
			public static int common_google_signin_btn_icon_dark_normal;
			public static int common_google_signin_btn_icon_dark_normal_background;
			public static int common_google_signin_btn_icon_disabled;
			public static int common_google_signin_btn_icon_light;
			public static int common_google_signin_btn_icon_light_focused;
			public static int common_google_signin_btn_icon_light_normal;
			public static int common_google_signin_btn_icon_light_normal_background;
			public static int common_google_signin_btn_text_dark;
			public static int common_google_signin_btn_text_dark_focused;
			public static int common_google_signin_btn_text_dark_normal;
			public static int common_google_signin_btn_text_dark_normal_background;
			public static int common_google_signin_btn_text_disabled;
			public static int common_google_signin_btn_text_light;
			public static int common_google_signin_btn_text_light_focused;
			public static int common_google_signin_btn_text_light_normal;
			public static int common_google_signin_btn_text_light_normal_background;
			public static int googleg_disabled_color_18;
			public static int googleg_standard_color_18;
			public static int notification_action_background;
			public static int notification_bg;
			public static int notification_bg_low;
			public static int notification_bg_low_normal;
			public static int notification_bg_low_pressed;
			public static int notification_bg_normal;
			public static int notification_bg_normal_pressed;
			public static int notification_icon_background;
			public static int notification_template_icon_bg;
			public static int notification_template_icon_low_bg;
			public static int notification_tile_bg;
			public static int notify_panel_notification_icon_bg;
		}

		public class Id
		{
			public static int action_container;
			public static int action_divider;
			public static int action_image;
			public static int action_text;
			public static int actions;
			public static int adjust_height;
			public static int adjust_width;
			public static int async;
			public static int auto;
			public static int blocking;
			public static int chronometer;
			public static int dark;
			public static int forever;
			public static int icon;
			public static int icon_group;
			public static int icon_only;
			public static int info;
			public static int italic;
			public static int light;
			public static int line1;
			public static int line3;
			public static int none;
			public static int normal;
			public static int notification_background;
			public static int notification_main_column;
			public static int notification_main_column_container;
			public static int right_icon;
			public static int right_side;
			public static int standard;
			public static int text;
			public static int text2;
			public static int time;
			public static int title;
			public static int wide;
		}

		public class Integer
		{
			public static int google_play_services_version;
			public static int status_bar_notification_info_maxnum;
		}

		public class Layout
		{
			public static int notification_action;
			public static int notification_action_tombstone;
			public static int notification_template_custom_big;
			public static int notification_template_icon_group;
			public static int notification_template_part_chronometer;
			public static int notification_template_part_time;
		}

		public class String
		{
			public static int ApplicationName;
			public static int common_google_play_services_enable_button;
			public static int common_google_play_services_enable_text;
			public static int common_google_play_services_enable_title;
			public static int common_google_play_services_install_button;
			public static int common_google_play_services_install_text;
			public static int common_google_play_services_install_title;
			public static int common_google_play_services_notification_ticker;
			public static int common_google_play_services_unknown_issue;
			public static int common_google_play_services_unsupported_text;
			public static int common_google_play_services_update_button;
			public static int common_google_play_services_update_text;
			public static int common_google_play_services_update_title;
			public static int common_google_play_services_updating_text;
			public static int common_google_play_services_wear_update_text;
			public static int common_open_on_phone;
			public static int common_signin_button_text;
			public static int common_signin_button_text_long;
			public static int Hello;
			public static int library_name;
			public static int status_bar_notification_info_overflow;
		}

		public class Style
		{
			public static int TextAppearance_Compat_Notification;
			public static int TextAppearance_Compat_Notification_Info;
			public static int TextAppearance_Compat_Notification_Line2;
			public static int TextAppearance_Compat_Notification_Time;
			public static int TextAppearance_Compat_Notification_Title;
			public static int Widget_Compat_NotificationActionContainer;
			public static int Widget_Compat_NotificationActionText;
		}

		public class Styleable
		{
			/// <summary>
			/// The styleable arrays here are null until assigned; the generated class initializes
			/// each one with its attribute ids.
			/// </summary>
			public static int[] FontFamily;
			public static int FontFamily_fontProviderAuthority;
			public static int FontFamily_fontProviderCerts;
			public static int FontFamily_fontProviderFetchStrategy;
			public static int FontFamily_fontProviderFetchTimeout;
			public static int FontFamily_fontProviderPackage;
			public static int FontFamily_fontProviderQuery;
			public static int[] FontFamilyFont;
			public static int FontFamilyFont_font;
			public static int FontFamilyFont_fontStyle;
			public static int FontFamilyFont_fontWeight;
			public static int[] LoadingImageView;
			public static int LoadingImageView_circleCrop;
			public static int LoadingImageView_imageAspectRatio;
			public static int LoadingImageView_imageAspectRatioAdjust;
			public static int[] SignInButton;
			public static int SignInButton_buttonSize;
			public static int SignInButton_colorScheme;
			public static int SignInButton_scopeUris;
		}
	}
}
