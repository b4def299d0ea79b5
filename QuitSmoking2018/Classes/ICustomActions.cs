/*
 * Hooks for sharing and rating the app, and for telling whether the device runs Android 10 or
 * later.
 */
namespace QuitSmoking2018.Classes
{
    public interface ICustomActions
    {
        void ShareThisApp();
        void RateThisApp();
        bool IsAndroidVersion_10_Or_Higher();


    }
}
