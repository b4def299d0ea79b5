/*
 * Builds the day-details page in code: header labels, a loading indicator, a pull-to-refresh list
 * bound to the view model, and an ad banner in the bottom grid row.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace QuitSmoking2018.Pages
{
    public partial class ViewDayDetails : ContentPage
    {
        Label currentDay;
        Label currentDayDate;
        Label totalCigs;
        Label totalSmokedCig;
        ActivityIndicator indicatorLoading;
        ListView ItemsListView;
        AdControlBanner adDetails;

        void InitializeComponent()
        {
            var textAlignmentConverter = new TextAlignmentConverter();
            var pageResources = new ResourceDictionary();
            var pagePadding = new OnPlatform<Thickness>();
            var rootGrid = new Grid();
            var mainLayout = new StackLayout();
            var headerLayout = new StackLayout();
            var listLayout = new StackLayout();
            var footerLayout = new StackLayout();

            currentDay = new Label {
                TextColor = Color.FromRgba(135, 135, 135, 255),
                FontSize = 20,
                Text = "Day 1",
                StyleId = "currentDay",
            };

            currentDayDate = new Label {
                TextColor = Color.FromRgba(135, 135, 135, 255),
                FontSize = 15,
                FontAttributes = FontAttributes.Italic,
                Text = "January 19, 2018",
                StyleId = "currentDayDate",
            };

            totalCigs = new Label {
                TextColor = Color.FromRgba(135, 135, 135, 255),
                FontSize = 15,
                FontAttributes = FontAttributes.Italic,
                Text = "Total cigarettes:(0)",
                StyleId = "totalCigs",
            };

            totalSmokedCig = new Label {
                TextColor = Color.FromRgba(135, 135, 135, 255),
                FontSize = 15,
                FontAttributes = FontAttributes.Italic,
                Text = "Total Smoked cigarettes:(0)",
                StyleId = "totalSmokedCig",
            };

            indicatorLoading = new ActivityIndicator {
                Color = Color.Red,
                IsRunning = true,
                StyleId = "indicatorLoading",
            };

            ItemsListView = new ListView(ListViewCachingStrategy.RecycleElement) {
                StyleId = "ItemsListView",
            };

            adDetails = new AdControlBanner {
                BackgroundColor = Color.White,
                StyleId = "adDetails",
            };

            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("currentDay", currentDay);
            nameScope.RegisterName("currentDayDate", currentDayDate);
            nameScope.RegisterName("totalCigs", totalCigs);
            nameScope.RegisterName("totalSmokedCig", totalSmokedCig);
            nameScope.RegisterName("indicatorLoading", indicatorLoading);
            nameScope.RegisterName("ItemsListView", ItemsListView);
            nameScope.RegisterName("adDetails", adDetails);

            Resources = pageResources;
            pageResources.Add("TextAlignmentConverter", textAlignmentConverter);
            Title = "Details";
            Resources = pageResources;

            pagePadding.Platforms.Add(new On {
                Platform = new List<string> { "iOS" },
                Value = new Thickness(20, 40, 20, 20),
            });
            pagePadding.Platforms.Add(new On {
                Platform = new List<string> { "Android", "WinPhone", "Windows" },
                Value = new Thickness(20),
            });
            Padding = pagePadding;

            rootGrid.RowSpacing = 0;
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            mainLayout.VerticalOptions = LayoutOptions.FillAndExpand;
            mainLayout.HorizontalOptions = LayoutOptions.FillAndExpand;

            headerLayout.Orientation = StackOrientation.Vertical;
            headerLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            headerLayout.Padding = new Thickness(5, 5, 5, 5);
            headerLayout.VerticalOptions = LayoutOptions.Start;
            headerLayout.Children.Add(currentDay);
            headerLayout.Children.Add(currentDayDate);
            headerLayout.Children.Add(totalCigs);
            headerLayout.Children.Add(totalSmokedCig);
            headerLayout.Children.Add(new BoxView {
                HeightRequest = 0.3,
                BackgroundColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            });
            mainLayout.Children.Add(headerLayout);

            listLayout.Orientation = StackOrientation.Vertical;
            listLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            listLayout.VerticalOptions = LayoutOptions.CenterAndExpand;
            listLayout.Children.Add(indicatorLoading);

            ItemsListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding("Items"));
            ItemsListView.VerticalOptions = LayoutOptions.FillAndExpand;
            ItemsListView.SeparatorVisibility = SeparatorVisibility.Default;
            ItemsListView.SeparatorColor = Color.Black;
            ItemsListView.HasUnevenRows = true;
            ItemsListView.SetBinding(ListView.RefreshCommandProperty, new Binding("LoadItemsCommand"));
            ItemsListView.IsPullToRefreshEnabled = true;
            ItemsListView.SetBinding(ListView.IsRefreshingProperty, new Binding("IsBusy", BindingMode.OneWay));
            ItemsListView.ItemTemplate = CreateDayItemTemplate();
            listLayout.Children.Add(ItemsListView);
            mainLayout.Children.Add(listLayout);

            footerLayout.Orientation = StackOrientation.Horizontal;
            footerLayout.VerticalOptions = LayoutOptions.End;
            mainLayout.Children.Add(footerLayout);

            rootGrid.Children.Add(mainLayout);
            Grid.SetRow(adDetails, 1);
            rootGrid.Children.Add(adDetails);

            Content = rootGrid;
        }
    }
}
