/*
 * A first run opens on the language list. After the default program is saved and the phone
 * restarted, the app opens on the main page with the default schedule line.
 */
using Xunit;

namespace QuitSmoking2018.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstRunShowsLanguagesAndARestartAfterSaveShowsTheProgram()
        {
            using (var phone = new TestPhone())
            {
                Assert.StartsWith("== Languages ==", phone.Screen);
                Assert.Contains("English", phone.Screen);

                phone.SaveProgram();
                phone.Restart();

                phone.WaitForMainPage();
                Assert.StartsWith("== MainPage ==", phone.Screen);
                Assert.Contains("Schedule: 6 To 8", phone.Screen);
            }
        }
    }
}
