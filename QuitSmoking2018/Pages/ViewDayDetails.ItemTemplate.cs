/*
 * Builds in code the cell shown for each ProgramHour in the day-details list. Each cell has a row
 * pair for the cigarette count and another for the time. In each pair, visibility is bound to
 * IsArabic or IsEnglish, so only one row shows, with its labels in mirrored order. Every row,
 * label and switch binds HorizontalOptions to the item's LangDirection through the page's
 * TextAlignmentConverter. The smoked switches write back to the item and call switcher_toggled, so
 * the page header can recount.
 */
using Xamarin.Forms;

namespace QuitSmoking2018.Pages
{
    public partial class ViewDayDetails : ContentPage
    {
		#region Item template

		/// <summary>
		/// The DataTemplate calls CreateDayItemCell whenever the list needs a new cell. Under the
		/// RecycleElement strategy, cells are reused and rebound to other items.
		/// </summary>
		DataTemplate CreateDayItemTemplate()
		{
			return new DataTemplate(CreateDayItemCell);
		}

		ViewCell CreateDayItemCell()
		{
			// This runs when cells are created, after InitializeComponent has already added the
			// converter to the page resources.
			var alignmentConverter = (IValueConverter)FindStaticResource("TextAlignmentConverter");

			var content = new StackLayout { Padding = new Thickness(10) };

			var arabicCountRow = CreateRow(alignmentConverter, "IsArabic");
			// IsAlarmRingSmokeOneCigarette and IsAlarmRingSmokeTwoCigarette are opposites, so only
			// one of these two count labels shows.
			arabicCountRow.Children.Add(CreateStyledLabel(alignmentConverter, "NumberWithinDay", "ListItemTextStyle", 16, "IsAlarmRingSmokeOneCigarette"));
			arabicCountRow.Children.Add(CreateStyledLabel(alignmentConverter, "NumberWithinDayTwoCigg", "ListItemTextStyle", 16, "IsAlarmRingSmokeTwoCigarette"));
			arabicCountRow.Children.Add(CreateStyledLabel(alignmentConverter, "CigaretteNumberText", "ListItemTextStyle", 16, null));
			content.Children.Add(arabicCountRow);

			var englishCountRow = CreateRow(alignmentConverter, "IsEnglish");
			englishCountRow.Children.Add(CreateStyledLabel(alignmentConverter, "CigaretteNumberText", "ListItemTextStyle", 16, null));
			englishCountRow.Children.Add(CreateStyledLabel(alignmentConverter, "NumberWithinDay", "ListItemTextStyle", 16, "IsAlarmRingSmokeOneCigarette"));
			englishCountRow.Children.Add(CreateStyledLabel(alignmentConverter, "NumberWithinDayTwoCigg", "ListItemTextStyle", 16, "IsAlarmRingSmokeTwoCigarette"));
			content.Children.Add(englishCountRow);

			var arabicTimeRow = CreateRow(alignmentConverter, "IsArabic");
			arabicTimeRow.Children.Add(CreateStyledLabel(alignmentConverter, "Hour", "ListItemDetailTextStyle", 13, null));
			arabicTimeRow.Children.Add(CreateStyledLabel(alignmentConverter, "TimeText", "ListItemDetailTextStyle", 13, null));
			content.Children.Add(arabicTimeRow);

			var englishTimeRow = CreateRow(alignmentConverter, "IsEnglish");
			englishTimeRow.Children.Add(CreateStyledLabel(alignmentConverter, "TimeText", "ListItemDetailTextStyle", 13, null));
			englishTimeRow.Children.Add(CreateStyledLabel(alignmentConverter, "Hour", "ListItemDetailTextStyle", 13, null));
			content.Children.Add(englishTimeRow);

			// This row has no visibility binding, so it always shows. The first-cigarette number
			// appears only for two-cigarette reminders, before the smoked text in English and
			// after it in Arabic.
			var firstSmokedRow = CreateRow(alignmentConverter, null);
			firstSmokedRow.Children.Add(CreateLabel(alignmentConverter, "NumberOfCigIndex0", "IsAlarmRingSmokeTwoCigaretteAndEnglish"));
			firstSmokedRow.Children.Add(CreateLabel(alignmentConverter, "IsSmokedText", null));
			firstSmokedRow.Children.Add(CreateLabel(alignmentConverter, "NumberOfCigIndex0", "IsAlarmRingSmokeTwoCigaretteAndArabic"));
			firstSmokedRow.Children.Add(CreateSmokedSwitch(alignmentConverter, "IsChecked"));
			content.Children.Add(firstSmokedRow);

			// Shows only for a two-cigarette reminder whose NumberWithinDayTwoCigg has a comma.
			// For example, "3,4" shows this row with "4", while "3" hides it.
			var secondSmokedRow = CreateRow(alignmentConverter, "IsShowCheckBoxTwo");
			// The row already requires a two-cigarette reminder, so these labels only choose their
			// side by language.
			secondSmokedRow.Children.Add(CreateLabel(alignmentConverter, "NumberOfCigIndex1", "IsEnglish"));
			secondSmokedRow.Children.Add(CreateLabel(alignmentConverter, "IsSmokedText", null));
			secondSmokedRow.Children.Add(CreateLabel(alignmentConverter, "NumberOfCigIndex1", "IsArabic"));
			secondSmokedRow.Children.Add(CreateSmokedSwitch(alignmentConverter, "IsCheckedCigaretteTwo"));
			content.Children.Add(secondSmokedRow);

			return new ViewCell { View = content };
		}

		/// <summary>
		/// Looks in the page's own resources first, then falls back to the application-wide
		/// resources.
		/// </summary>
		object FindStaticResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			return Application.Current.Resources[key];
		}

		static Binding CreateAlignmentBinding(IValueConverter alignmentConverter)
		{
			return new Binding("LangDirection", converter: alignmentConverter);
		}

		static StackLayout CreateRow(IValueConverter alignmentConverter, string visiblePath)
		{
			var row = new StackLayout { Orientation = StackOrientation.Horizontal };
			row.SetBinding(View.HorizontalOptionsProperty, CreateAlignmentBinding(alignmentConverter));
			// With a null path, the row stays visible for every item.
			if (visiblePath != null)
				row.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
			return row;
		}

		static Label CreateLabel(IValueConverter alignmentConverter, string textPath, string visiblePath)
		{
			var label = new Label();
			label.SetBinding(View.HorizontalOptionsProperty, CreateAlignmentBinding(alignmentConverter));
			// Color comes from the item, which takes it from the app's font colour.
			label.SetBinding(Label.TextColorProperty, "Color");
			label.SetBinding(Label.TextProperty, textPath);
			if (visiblePath != null)
				label.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
			return label;
		}

		static Label CreateStyledLabel(IValueConverter alignmentConverter, string textPath, string styleKey, double fontSize, string visiblePath)
		{
			var label = CreateLabel(alignmentConverter, textPath, visiblePath);
			label.LineBreakMode = LineBreakMode.NoWrap;
			// Being a dynamic resource, the style is looked up by key and follows later changes to
			// it. The explicit FontSize is a local value, so it overrides any size the style sets.
			label.SetDynamicResource(VisualElement.StyleProperty, styleKey);
			label.FontSize = fontSize;
			return label;
		}

		Switch CreateSmokedSwitch(IValueConverter alignmentConverter, string checkedPath)
		{
			var switcher = new Switch();
			switcher.SetBinding(View.HorizontalOptionsProperty, CreateAlignmentBinding(alignmentConverter));
			// TwoWay writes the toggle back into the ProgramHour, which is what OnDisappearing
			// later saves.
			switcher.SetBinding(Switch.IsToggledProperty, new Binding(checkedPath, BindingMode.TwoWay));
			switcher.Toggled += switcher_toggled;
			return switcher;
		}

		#endregion

	}
}
