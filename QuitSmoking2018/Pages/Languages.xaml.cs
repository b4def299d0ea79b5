/*
 * Shows a page where the user picks an app language from a fixed list of eleven entries, each with
 * a name, a culture code and a flag image. On selection, the choice is saved as the single stored
 * language record, and the right-to-left flag is set for the Arabic entry. The resource culture is
 * switched to the chosen code, and the app then moves on to the cigarettes-per-day page. Both the
 * constructor and the handler send any exception to the app's error log instead of letting it
 * escape.
 */
using QuitSmoking2018.Classes;
using QuitSmoking2018.Resources.Lang.En;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuitSmoking2018.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Languages : ContentPage
    {
        public List<LanguageName> LanguageList { get; set; }
        public Languages()
        {
            try
            {
                // The generated component must load first so the named controls used below
                // (adPage, listLanguages, txtChooseLanguage) exist before they are touched.
                InitializeComponent();

                PublicMethodsAccess.SetCultureToUSEnglish();

                adPage.AdUnitId = PublicAdsIds.Languages;

                if (Device.RuntimePlatform == Device.iOS)
                {
                    listLanguages.BackgroundColor = PublicDataAccess.BackgroundColor;
                    BackgroundColor = PublicDataAccess.BackgroundColor;
                }

                LanguageList = new List<LanguageName>();

                // Removes the navigation bar's back button for this page, so leaving it goes
                // through a language choice.
                Xamarin.Forms.NavigationPage.SetHasBackButton(this, false);

                // Each Code is later stored in the database and passed to new CultureInfo, so it
                // must be a culture name that the platform accepts.
                LanguageList.Add(new LanguageName() { Id = 1, Name = "English", Code = "en-us", ImageUrl = ImageSource.FromResource("QuitSmoking2018.Resources.Images.englishFlag.png") });

                LanguageList.Add(new LanguageName() { Id = 2, Name = "Россия", Code = "ru-RU", ImageUrl = ImageSource.FromResource("QuitSmoking2018.Resources.Images.russiaFlag.png") });

                LanguageList.Add(new LanguageName() { Id = 3, Name = "العربية", Code = "ar-JO", ImageUrl = ImageSource.FromResource("QuitSmoking2018.Resources.Images.ksaFlag.png") });

                LanguageList.Add(new LanguageName() { Id = 4, Name = "Türk", Code = "tr-TR", ImageUrl = ImageSource.FromResource("QuitSmoking2018.Resources.Images.turkishFlag.png") });

                LanguageList.Add(new LanguageName() { Id = 5, Name = "Français", Code = "fr-FR", ImageUrl = ImageSource.FromResource("QuitSmoking2018.Resources.Images.frenchFlag.png") });

                LanguageList.Add(new LanguageName() { Id = 6, Name = "Portugal", Code = "pt-PT", ImageUrl = ImageSource.FromResource("QuitSmoking2018.Resources.Images.portugalFlag.png") });

                LanguageList.Add(new LanguageName() { Id = 7, Name = "Español", Code = "es-ES", ImageUrl = ImageSource.FromResource("QuitSmoking2018.Resources.Images.spainFlag.png") });

                LanguageList.Add(new LanguageName() { Id = 8, Name = "Deutsche", Code = "de-DE", ImageUrl = ImageSource.FromResource("QuitSmoking2018.Resources.Images.germanFlag.png") });

                LanguageList.Add(new LanguageName() { Id = 9, Name = "中文（简体）", Code = "zh-CHS", ImageUrl = ImageSource.FromResource("QuitSmoking2018.Resources.Images.chinaFlag.png") });

                LanguageList.Add(new LanguageName() { Id = 10, Name = "日本", Code = "ja-JP", ImageUrl = ImageSource.FromResource("QuitSmoking2018.Resources.Images.japanFlag.png") });

                LanguageList.Add(new LanguageName() { Id = 11, Name = "इंडिया", Code = "hi-IN", ImageUrl = ImageSource.FromResource("QuitSmoking2018.Resources.Images.indiaFlag.png") });

                // The list view's items are bound to this list once it holds all eleven entries.
                listLanguages.ItemsSource = LanguageList;

                if (PublicDataAccess.DisableAds)
                {
                    adPage.IsVisible = false;
                }

                // Only the heading label is passed, so only its layout and text alignment follow
                // the current reading direction.
                PublicMethodsAccess.BuildLayoutAndTextAligmentDirection(new List<object>() { txtChooseLanguage });
            }
            catch (Exception ex)
            {
                // A constructor cannot await, so the log call is waited on synchronously before
                // construction ends.
                App.LogError(ex).Wait();
            }
        }
        async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            try
            {
                var item = args.SelectedItem as LanguageName;
                // Clearing the selection, as done at the end of this method, can raise a selection
                // change with a null item; returning here skips saving in that case.
                if (item == null)
                {
                    return;
                }

                var models = await App.Database.GetLanguageModelList();

                // Deleting before inserting keeps at most one language record, so later reads see
                // only the latest choice.
                if (models != null && models != null && models.Count() > 0)
                {
                    await App.Database.DeleteLanguageModel();
                    await App.Database.InsertLanguageModel(new Models.LanguageModel() { Code = item.Code, Name = item.Name });
                }
                else
                {
                    await App.Database.InsertLanguageModel(new Models.LanguageModel() { Code = item.Code, Name = item.Name });
                }

                // Codes are compared in lower case, so "ar-JO" becomes "ar-jo" and sets
                // right-to-left, while "fr-FR" leaves it false.
                if (item.Code.ToLower().Contains("ar-sa".ToLower()) || item.Code.ToLower().Contains("ar-jo".ToLower()))
                {
                    PublicDataAccess.IsRightToLeft = true;
                }
                else
                {
                    PublicDataAccess.IsRightToLeft = false;
                }
                // The ads holder gets its own copy of the direction flag.
                PublicAdsIds.IsArabic = PublicDataAccess.IsRightToLeft;

                if (PublicDataAccess.IsRightToLeft)
                {
                    // Localized strings read through SystemStrings after this point use the chosen
                    // culture.
                    SystemStrings.Culture = new CultureInfo(item.Code);
                }
                else
                {
                    SystemStrings.Culture = new CultureInfo(item.Code);
                }

                await Navigation.PushAsync(new HowManyCigarettesDoYouSmoke());

                // Clearing the highlighted row lets the same language be tapped again when the
                // user returns to this page.
                listLanguages.SelectedItem = null;
            }
            catch (Exception ex)
            {
                await App.LogError(ex);
            }
        }
    }
}
