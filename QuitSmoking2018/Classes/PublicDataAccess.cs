/*
 * Static, app-wide state shared between pages: the current program, the selected day id,
 * right-to-left and package flags, and ad flags. The alignment properties turn IsRightToLeft into
 * Start or End, and the colors are fixed.
 */
namespace QuitSmoking2018.Classes {
    using QuitSmoking2018.Models;
    using Xamarin.Forms;
    public class PublicDataAccess {
        public static MainProgram mainProgram { get; set; }
        public static int SelectedDayId { get; set; }
        public static int Intered { get; set; }
        public static bool IsRightToLeft = false;
        public static bool IsEnglishPackage = true;

        public static bool IsWatchAd { get; set; }
        public static bool DisableAds { get; set; }

        /// <summary>
        /// Start when IsRightToLeft is false and End when it is true. The value is read on each
        /// access, so it follows the current flag.
        /// </summary>
        public static TextAlignment TextAlignmentDirection {
            get {
                if (!IsRightToLeft)
                    return TextAlignment.Start;
                else
                    return TextAlignment.End;
            }
        }
        public static LayoutAlignment LayoutAlignmentDirection {
            get {
                if (!IsRightToLeft)
                    return LayoutAlignment.Start;
                else
                    return LayoutAlignment.End;
            }
        }
        /// <summary>
        /// Fixed white on every call, whatever the language or direction.
        /// </summary>
        public static Color BackgroundColor {
            get {
                return Color.White;
            }

        }
        /// <summary>
        /// Fixed black. LanguageName.FontColor reads this value.
        /// </summary>
        public static Color FontColor {
            get {
                return Color.Black;
            }
        }
    }
}
