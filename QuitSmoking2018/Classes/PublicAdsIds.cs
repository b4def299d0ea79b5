/*
 * Resolves per-page ad unit ids, app-level ad and billing ids, and the store link from two static
 * flags. IsAndriod is computed once, when the class is first used, from Device.RuntimePlatform.
 * IsArabic is a plain writable field that each getter reads on access, so setting it changes later
 * results without any reset. On Android most getters choose between an Arabic and a non-Arabic
 * value. On any other platform they return a single value whatever IsArabic holds.
 */
namespace QuitSmoking2018.Classes {
    using Xamarin.Forms;
    public static class PublicAdsIds {

        /// <summary>
        /// Must be set before ids are read. Values already read keep the old choice.
        /// </summary>
        public static bool IsArabic = false;
        /// <summary>
        /// Any platform other than Android takes the else branches below.
        /// </summary>
        public static bool IsAndriod = Device.RuntimePlatform == Device.Android;


        /* ad ids for admob SYRINEX Android  Ads All Pages  */

        public static string AlarmOptions {
            get {
                if (IsAndriod) {
                    if (!IsArabic) { return "ADMOB_UNIT_ID_ALARM_OPTIONS_ANDROID"; } else { return "ADMOB_UNIT_ID_ALARM_OPTIONS_ANDROID_ARABIC"; }
                } else { return "ADMOB_UNIT_ID_ALARM_OPTIONS_IOS"; }
            }
        }

        /// <summary>
        /// Returns the same value on every platform and for both language flags.
        /// </summary>
        public static string AlarmRing {
            get {
                return "";
            }
        }

        public static string ChooseQuittingSchedule {
            get {
                if (IsAndriod) {
                    if (!IsArabic) { return "ADMOB_UNIT_ID_CHOOSE_SCHEDULE_ANDROID"; } else { return "ADMOB_UNIT_ID_CHOOSE_SCHEDULE_ANDROID_ARABIC"; }
                } else {
                    return "ADMOB_UNIT_ID_CHOOSE_SCHEDULE_IOS";
                }
            }
        }

        /// <summary>
        /// Like AlarmRing, this does not depend on either flag.
        /// </summary>
        public static string DisableAdsPage {
            get {
                return "";
            }
        }

        public static string FirstDescriptionPage {
            get {
                if (IsAndriod) {
                    if (!IsArabic) { return "ADMOB_UNIT_ID_FIRST_DESCRIPTION_ANDROID"; } else { return "ADMOB_UNIT_ID_FIRST_DESCRIPTION_ANDROID_ARABIC"; }
                } else { return "ADMOB_UNIT_ID_FIRST_DESCRIPTION_IOS"; }
            }
        }

        public static string HowManyCigarettesDoYouSmoke {
            get {
                if (IsAndriod) {
                    if (!IsArabic) {
                        return "ADMOB_UNIT_ID_HOW_MANY_CIGARETTES_ANDROID";
                    } else {
                        return "ADMOB_UNIT_ID_HOW_MANY_CIGARETTES_ANDROID_ARABIC";
                    }
                } else { return "ADMOB_UNIT_ID_HOW_MANY_CIGARETTES_IOS"; }
            }
        }

        public static string Languages {
            get {
                if (IsAndriod) {
                    if (!IsArabic) {
                        return "ADMOB_UNIT_ID_LANGUAGES_ANDROID";
                    } else { return "ADMOB_UNIT_ID_LANGUAGES_ANDROID_ARABIC"; }
                } else { return "ADMOB_UNIT_ID_LANGUAGES_IOS"; }
            }
        }

        public static string OptionsPagexaml {
            get {
                if (IsAndriod) {
                    if (!IsArabic) { return "ADMOB_UNIT_ID_OPTIONS_PAGE_ANDROID"; } else { return "ADMOB_UNIT_ID_OPTIONS_PAGE_ANDROID_ARABIC"; }
                } else { return "ADMOB_UNIT_ID_OPTIONS_PAGE_IOS"; }
            }
        }

        public static string ViewDayDetails {
            get {
                if (IsAndriod) {
                    if (!IsArabic) { return "ADMOB_UNIT_ID_VIEW_DAY_DETAILS_ANDROID"; } else { return "ADMOB_UNIT_ID_VIEW_DAY_DETAILS_ANDROID_ARABIC"; }
                } else { return "ADMOB_UNIT_ID_VIEW_DAY_DETAILS_IOS"; }
            }
        }

        public static string WakingHours {
            get {
                if (IsAndriod) {
                    if (!IsArabic) { return "ADMOB_UNIT_ID_WAKING_HOURS_ANDROID"; } else { return "ADMOB_UNIT_ID_WAKING_HOURS_ANDROID_ARABIC"; }
                } else { return "ADMOB_UNIT_ID_WAKING_HOURS_IOS"; }
            }
        }


        public static string MainPage {
            get {
                if (IsAndriod) {
                    if (!IsArabic) { return "ADMOB_UNIT_ID_MAIN_PAGE_ANDROID"; } else { return "ADMOB_UNIT_ID_MAIN_PAGE_ANDROID_ARABIC"; }
                } else { return "ADMOB_UNIT_ID_MAIN_PAGE_IOS"; }
            }
        }

        /// <summary>
        /// Constant on every platform. mInterstitialAd below is the getter that varies by platform
        /// and language.
        /// </summary>
        public static string InterstitialAds {
            get {
                return "";
            }
        }




        /// <summary>
        /// Android has separate billing identifiers for each language. The non-Android identifier
        /// is shared by both.
        /// </summary>
        public static string DonateAppId {
            get {
                if (IsAndriod) {
                    if (!IsArabic) { return "quit.smokingin89_appbilling"; } else { return "arabic.quit.syrinex_88"; }
                } else { return "1489482401"; }
            }
        }

        /// <summary>
        /// App-level identifier, chosen by the same platform and language rules as the page units.
        /// </summary>
        public static string MobileAds {
            get {
                if (IsAndriod) {
                    if (!IsArabic) { return "ADMOB_APP_ID_ANDROID"; } else { return "ADMOB_APP_ID_ANDROID_ARABIC"; }
                } else { return "ADMOB_APP_ID_IOS"; }
            }
        }

        public static string mInterstitialAd {
            get {
                if (IsAndriod) {
                    if (!IsArabic) { return "ADMOB_UNIT_ID_INTERSTITIAL_ANDROID"; } else { return "ADMOB_UNIT_ID_INTERSTITIAL_ANDROID_ARABIC"; }
                } else { return "ADMOB_UNIT_ID_INTERSTITIAL_IOS"; }
            }
        }

        /// <summary>
        /// Depends only on IsArabic, not on the platform, so it returns an Android store link on
        /// iOS too.
        /// </summary>
        public static string ApplicationURL {
            get {
                if (!IsArabic) { return "https://play.google.com/store/apps/details?id=com.quitsmoking.qssp.syrinex"; } else { return "https://play.google.com/store/apps/details?id=com.ArabicQuitSmoking.qssp.syrinex"; }
            }
        }
    }
}
