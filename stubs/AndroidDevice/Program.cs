// The short device example: starts the app on the phone stand-in, as Android starts MainActivity.
// Usage: dotnet run --project stubs/AndroidDevice -- [data folder, default ./device-data]
Android.Phone.Run(typeof(QuitSmoking2018.Droid.MainActivity), args.Length > 0 ? args[0] : "./device-data");
