// Stand-in for Mono.Android's Android.Views, Android.Widget and Android.Graphics: the window and
// the native views that the banner renderer builds. Nothing is drawn.
using Android.Content;

namespace Android.Views
{
    public enum WindowManagerFlags
    {
        DrawsSystemBarBackgrounds = int.MinValue
    }

    public enum WindowFeatures
    {
        ActionBar = 8
    }

    public class Window : Java.Lang.Object
    {
        public void AddFlags(WindowManagerFlags flags)
        {
        }

        public bool RequestFeature(WindowFeatures feature)
        {
            return true;
        }
    }

    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
        }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context)
        {
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
            }
        }
    }
}

namespace Android.Widget
{
    public class LinearLayout : Android.Views.ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public new class LayoutParams : Android.Views.ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public static Color Argb(int alpha, int red, int green, int blue)
        {
            // All four arguments are ignored and the default color comes back, unlike Android's
            // Color.Argb, which packs them into the color.
            return new Color();
        }
    }
}
