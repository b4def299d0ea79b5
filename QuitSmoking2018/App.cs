/*
 * Starts the app: creates the database, has it reset shared program state, sets culture and text
 * direction from the first stored language, then picks the first page. Each database call is
 * blocked on in turn, so later steps see the reset state. LogError writes an exception to standard
 * error.
 */
using QuitSmoking2018.Classes;
using QuitSmoking2018.Models;
using QuitSmoking2018.Pages;
using QuitSmoking2018.Resources.Lang.En;
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace QuitSmoking2018
{
    public class App : Application
    {
        public static Data.Database Database { get; set; }

        public App()
        {
            Database = new Data.Database();

            // A saved program replaces this one; Id -1 means none is saved yet.
            PublicDataAccess.mainProgram = new MainProgram { Id = -1 };
            Task.Run(() => Database.ResetPublicData()).Wait();

            var languages = Task.Run(() => Database.GetLanguageModelList()).Result;
            // A null or empty list leaves code null, giving left-to-right layout and a null
            // culture.
            var code = languages != null && languages.Count() > 0 ? languages[0].Code : null;
            // Matching is case-insensitive: "ar-SA" sets right-to-left, "en-US" does not.
            PublicDataAccess.IsRightToLeft = code != null && (code.ToLower().Contains("ar-sa") || code.ToLower().Contains("ar-jo"));
            PublicAdsIds.IsArabic = PublicDataAccess.IsRightToLeft;
            SystemStrings.Culture = code != null ? new CultureInfo(code) : null;

            PublicDataAccess.DisableAds = PublicDataAccess.mainProgram.IsDonate;

            // Id stays -1 when nothing was saved, so setup begins at the language page.
            if (PublicDataAccess.mainProgram.Id > 0)
            {
                MainPage = new NavigationPage(new MainPage());
            }
            else
            {
                MainPage = new NavigationPage(new Languages());
            }
        }

        /// <summary>
        /// Writes the error to the app's log; always completes at once with true.
        /// </summary>
        public static Task<bool> LogError(Exception exception, ExceptionTypesEnum? exceptionType = null)
        {
            Console.Error.WriteLine("QuitSmoking2018 error" + (exceptionType.HasValue ? " (" + exceptionType.Value + ")" : "") + ": " + exception);
            return Task.FromResult(true);
        }
    }
}
