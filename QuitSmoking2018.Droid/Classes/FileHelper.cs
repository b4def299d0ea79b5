/*
 * Resolves a file name to a full path in the app's personal folder and registers that with the
 * Xamarin.Forms dependency service for IFileHelper.
 */
using System;
using System.IO;
using QuitSmoking2018.Droid.Classes;
using QuitSmoking2018.Classes;

[assembly: Xamarin.Forms.Dependency(typeof(QuitSmoking2018.Droid.Classes.FileHelper))]

namespace QuitSmoking2018.Droid.Classes
{
    public class FileHelper : IFileHelper
    {
        public string GetLocalFilePath(string filename)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return Path.Combine(path, filename);
        }
    }
}
