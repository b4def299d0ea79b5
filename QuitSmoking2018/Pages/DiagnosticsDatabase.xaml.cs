/*
 * Xamarin.Forms page whose constructor builds its XAML-compiled layout, then calls a shared
 * culture helper.
 */
using QuitSmoking2018.Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuitSmoking2018.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DiagnosticsDatabase : ContentPage
    {
        public DiagnosticsDatabase()
        {
            InitializeComponent();

            // Runs after InitializeComponent, once the layout already exists.
            PublicMethodsAccess.SetCultureToUSEnglish();
        }
    }
}
