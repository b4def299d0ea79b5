using QuitSmoking2018.Classes;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace QuitSmoking2018
{
    public class App : Application
    {
        public static Data.Database Database { get; set; }

        /// <summary>
        /// Writes the error to the app's log; always completes at once with true.
        /// </summary>
        public static Task<bool> LogError(Exception exception, ExceptionTypesEnum? exceptionType = null)
        {
            Console.Error.WriteLine("QuitSmoking2018 error" + (exceptionType.HasValue ? " (" + exceptionType.Value + ")" : "") + ": " + exception);
            return Task.FromResult(true);
        }
    }
}
