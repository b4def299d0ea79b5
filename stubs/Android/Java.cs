// Stand-in for Mono.Android's Java.Lang: the base of the Android types, which the app disposes.
namespace Java.Lang
{
    public class Object : System.IDisposable
    {
        public void Dispose()
        {
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // On a phone this rewrites library resource ids; the stand-in keeps the generated ones.
        public static void UpdateIdValues()
        {
        }
    }
}
