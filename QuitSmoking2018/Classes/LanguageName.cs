/*
 * A language entry for display, with id, name, code and flag image. Its FontColor always follows
 * PublicDataAccess.FontColor.
 */
namespace QuitSmoking2018.Classes {
    using Xamarin.Forms;

    public class LanguageName {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public ImageSource ImageUrl { get; set; }

        public Color FontColor {
            get {
                return PublicDataAccess.FontColor;
            }
        }


    }
}
