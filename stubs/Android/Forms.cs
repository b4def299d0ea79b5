// Stand-in for Xamarin.Forms.Platform.Android (the Forms renderer for Android, not served here):
// Forms.Init, the activity that loads the Forms app, and the view renderer base. The renderer's
// work is done by the device (Phone).
using System;
using System.Security.Cryptography;
using System.Text;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static global::Android.Content.Context Context { get; private set; }

        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices(global::Android.Phone.Current);
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }
    }

    /// <summary>
    /// Names the renderer that shows a Forms view; the device creates it for each such view.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ExportRendererAttribute : Attribute
    {
        public ExportRendererAttribute(Type handler, Type target)
        {
            Handler = handler;
            Target = target;
        }

        public Type Handler { get; }
        public Type Target { get; }
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }

    /// <summary>
    /// Forms' view of the phone: the main loop, Android's named font sizes and the loaded
    /// assemblies. What no page of the app uses is not supported.
    /// </summary>
    class AndroidPlatformServices : IPlatformServices
    {
        readonly global::Android.Phone phone;

        public AndroidPlatformServices(global::Android.Phone phone)
        {
            this.phone = phone;
        }

        public bool IsInvokeRequired => !phone.IsMainThread;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Always light, while Forms on Android reads the device's night mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => phone.Post(action);
        public void StartTimer(TimeSpan interval, Func<bool> callback) => phone.StartTimer(interval, callback);
        public System.Reflection.Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            var hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        /// <summary>
        /// Every name gives Color.Default here, and GetNativeSize below gives an empty size without
        /// measuring.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;
        public void OpenUriAction(Uri uri) => phone.Print("(open: " + uri + ")");
        public void QuitApplication() => phone.Print("(the app quits)");
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        public Ticker CreateTicker() => throw new NotSupportedException("animations are not run by the device stand-in");
        public System.Threading.Tasks.Task<System.IO.Stream> GetStreamAsync(Uri uri, System.Threading.CancellationToken cancellationToken) => throw new NotSupportedException("the device stand-in has no network");
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("the device stand-in has no isolated storage");
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        /// <summary>
        /// The device shows the app's pages as text rather than through Android views.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            global::Android.Phone.Current.LoadApplication(application);
        }

        /// <summary>
        /// Empty here, while the real activity sets the window's status bar color.
        /// </summary>
        public void SetStatusBarColor(global::Android.Graphics.Color color)
        {
        }
    }

    public interface IVisualElementRenderer
    {
        void SetElement(VisualElement element);
        object NativeView { get; }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public abstract class ViewRenderer<TView, TNativeView> : IVisualElementRenderer
        where TView : View where TNativeView : global::Android.Views.View
    {
        public TView Element { get; private set; }
        public TNativeView Control { get; private set; }
        object IVisualElementRenderer.NativeView => Control;

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
        }

        void IVisualElementRenderer.SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = (TView)element;
            OnElementChanged(new ElementChangedEventArgs<TView>(oldElement, Element));
        }
    }
}
