// The device stand-in's screen: does the Forms renderer's part for the shown page (platform
// enabled, Appearing and Disappearing, alerts, exported renderers), prints it as text and acts on
// typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Android
{
    class Screen
    {
        readonly Phone phone;
        readonly Queue<AlertArguments> alerts = new Queue<AlertArguments>();
        readonly ConditionalWeakTable<Element, IVisualElementRenderer> renderers = new ConditionalWeakTable<Element, IVisualElementRenderer>();
        Dictionary<Type, Type> exportedRenderers;
        Application application;
        Page shown;
        List<Target> targets = new List<Target>();
        volatile string text = "";

        public Screen(Phone phone)
        {
            this.phone = phone;
        }

        public string Text => text;

        class Target
        {
            public object Element;
            public string Text;
            public bool TakesValue;
            public Action<string> Act;
        }

        public void Load(Application application)
        {
            this.application = application;
            // Alerts are queued and printed as text, one at a time with numbered buttons, where
            // Xamarin.Forms on Android shows each DisplayAlert as an AlertDialog; a queued alert's
            // task completes only when a command answers it.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => alerts.Enqueue(alert));
            exportedRenderers = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => a.GetCustomAttributes<ExportRendererAttribute>())
                .ToDictionary(a => a.Handler, a => a.Target);
        }

        public void Close()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            shown?.SendDisappearing();
        }

        /// <summary>
        /// Another app's activity covers the app: the shown page disappears while it is open and
        /// appears again when the user comes back.
        /// </summary>
        public void Cover(Action open)
        {
            shown?.SendDisappearing();
            open();
            shown?.SendAppearing();
        }

        static Page ShownPage(Page page)
        {
            while (page is IPageContainer<Page> container && container.CurrentPage != null)
                page = container.CurrentPage;
            return page;
        }

        /// <summary>
        /// Called when the main loop goes idle: shows the current page and prints it if it changed.
        /// </summary>
        public void Render()
        {
            if (application?.MainPage == null)
                return;
            var page = ShownPage(application.MainPage);
            if (page != shown)
            {
                shown?.SendDisappearing();
                shown = page;
                application.MainPage.IsPlatformEnabled = true;
                page.IsPlatformEnabled = true;
                page.SendAppearing();
            }

            var lines = new List<string>();
            targets = new List<Target>();
            lines.Add("== " + (string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title) + " ==");
            var toolbar = page.ToolbarItems.Where(t => !string.IsNullOrEmpty(t.Text))
                .Select(t => Number(new Target { Element = t, Text = t.Text, Act = _ => { if (t.IsEnabled) ((IMenuItemController)t).Activate(); } }) + t.Text + (t.IsEnabled ? "" : " (disabled)")).ToList();
            if (toolbar.Any())
                lines.Add("toolbar: " + string.Join("  ", toolbar));
            Walk(page, null, lines);

            if (alerts.Count > 0)
            {
                var alert = alerts.Peek();
                targets = new List<Target>();
                lines.Add("-- " + alert.Title + " --");
                lines.Add(alert.Message);
                var buttons = new List<string>();
                if (alert.Accept != null)
                    buttons.Add(Number(new Target { Text = alert.Accept, Act = _ => Answer(true) }) + alert.Accept);
                buttons.Add(Number(new Target { Text = alert.Cancel, Act = _ => Answer(false) }) + alert.Cancel);
                lines.Add(string.Join("  ", buttons));
            }

            var screen = string.Join(Environment.NewLine, lines);
            if (screen != text)
            {
                text = screen;
                phone.Print(screen);
            }
        }

        void Answer(bool result)
        {
            alerts.Dequeue().SetResult(result);
        }

        string Number(Target target)
        {
            targets.Add(target);
            return "[" + targets.Count + "] ";
        }

        /// <summary>
        /// Prints an element and what it holds in layout order. A horizontal stack is one line;
        /// pieces go to line when one is given.
        /// </summary>
        void Walk(Element element, List<string> line, List<string> lines)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;

            void Add(string piece)
            {
                if (string.IsNullOrEmpty(piece))
                    return;
                if (line != null)
                    line.Add(piece);
                else
                    lines.Add(piece);
            }

            // Renderers are looked up by the element's exact type, unlike the Forms registrar,
            // which also tries base types. Only exported renderers are created here, and their
            // native view is printed through ToString rather than drawn.
            if (exportedRenderers.TryGetValue(element.GetType(), out var rendererType))
            {
                if (!renderers.TryGetValue(element, out var renderer))
                {
                    renderer = (IVisualElementRenderer)Activator.CreateInstance(rendererType);
                    renderer.SetElement((VisualElement)element);
                    renderers.Add(element, renderer);
                }
                Add(renderer.NativeView?.ToString());
                return;
            }

            switch (element)
            {
                case Label label:
                    Add(label.Text);
                    return;
                case Entry entry:
                    Add(Number(new Target { Element = entry, TakesValue = true, Act = value => entry.Text = value }) + "\"" + entry.Text + "\"");
                    return;
                case Switch toggle:
                    Add(Number(new Target { Element = toggle, Act = _ => toggle.IsToggled = !toggle.IsToggled }) + (toggle.IsToggled ? "(on)" : "(off)"));
                    return;
                case Button button:
                    Add(Number(new Target { Element = button, Text = button.Text, Act = _ => { if (button.IsEnabled) ((IButtonController)button).SendClicked(); } })
                        + button.Text + (button.IsEnabled ? "" : " (disabled)"));
                    return;
                case TimePicker timePicker:
                    Add(Number(new Target { Element = timePicker, TakesValue = true, Act = value => timePicker.Time = TimeSpan.ParseExact(value, @"h\:mm", CultureInfo.InvariantCulture) })
                        + DateTime.Today.Add(timePicker.Time).ToString("HH:mm"));
                    return;
                case Picker picker:
                    Add(Number(new Target { Element = picker, TakesValue = true, Act = value => Pick(picker, value) })
                        + picker.Title + ": " + (picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "-"));
                    return;
                case ListView list:
                    var rows = list.TemplatedItems;
                    for (var i = 0; i < rows.Count; i++)
                    {
                        var index = i;
                        var cell = rows[i];
                        var row = new List<string>();
                        var target = new Target { Element = cell, Act = _ => { if (list.IsEnabled) list.NotifyRowTapped(index, cell); } };
                        var number = Number(target);
                        if (cell is ViewCell viewCell)
                            Walk(viewCell.View, row, lines);
                        target.Text = row.FirstOrDefault();
                        lines.Add(number + string.Join("  ", row));
                    }
                    return;
                case StackLayout stack when stack.Orientation == StackOrientation.Horizontal && line == null:
                    var pieces = new List<string>();
                    foreach (var child in stack.Children)
                        Walk(child, pieces, lines);
                    if (pieces.Count > 0)
                        lines.Add(string.Join("  ", pieces));
                    return;
            }

            foreach (var child in ((IElementController)element).LogicalChildren)
                Walk(child, line, lines);
        }

        static void Pick(Picker picker, string value)
        {
            for (var i = 0; i < picker.Items.Count; i++)
            {
                if (string.Equals(picker.Items[i], value, StringComparison.OrdinalIgnoreCase))
                {
                    picker.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// "target" or "target value": the target is the number shown, an x:Name or the shown text.
        /// </summary>
        public void Command(string line)
        {
            if (line == "back")
            {
                if (alerts.Count > 0)
                    Answer(false);
                else if (!application.MainPage.SendBackButtonPressed())
                    phone.Print("(back: the app goes to the background)");
                return;
            }

            var target = Find(line);
            var value = "";
            if (target == null || target.TakesValue && line.Contains(' '))
            {
                var space = line.IndexOf(' ');
                if (space > 0)
                {
                    target = Find(line.Substring(0, space));
                    value = line.Substring(space + 1);
                }
            }
            if (target == null)
            {
                phone.Print("(nothing on the screen is \"" + line + "\")");
                return;
            }
            target.Act(value);
        }

        Target Find(string name)
        {
            if (int.TryParse(name, out var number))
                return number >= 1 && number <= targets.Count ? targets[number - 1] : null;
            var element = alerts.Count == 0 ? shown?.FindByName(name) : null;
            return targets.FirstOrDefault(t => element != null && t.Element == element)
                ?? targets.FirstOrDefault(t => string.Equals(t.Text, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
