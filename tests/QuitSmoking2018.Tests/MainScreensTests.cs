/*
 * Drives the app end to end through TestPhone: tests type commands as a user would, wait for
 * screens, and check the printed screen, the phone's output and the database file the app wrote.
 * The network check and the store are static globals shared by every test. WithNetwork swaps them
 * in for one test body and puts the old ones back afterwards. PaidBilling is the store that
 * answers paid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using QuitSmoking2018.Classes;
using QuitSmoking2018.Data;
using QuitSmoking2018.Models;
using QuitSmoking2018.Resources.Lang.En;
using Xunit;

namespace QuitSmoking2018.Tests
{
    /// <summary>
    /// The main page, day details, options and disable ads on a saved program.
    /// </summary>
    public class MainScreensTests
    {
        /// <summary>
        /// A network whose state the test sets. It can be changed mid-test by casting
        /// CrossConnectivity.Current back to it while WithNetwork has it installed.
        /// </summary>
        class Network : IConnectivity
        {
            public bool IsConnected { get; set; }
        }

        /// <summary>A store that answers that the ads were paid for; only tests use it.</summary>
        class PaidBilling : IInAppBilling
        {
            /// <summary>
            /// Each read builds a new purchase for the donate product in the Purchased state; both
            /// the purchase list and a new purchase return it.
            /// </summary>
            static InAppBillingPurchase Paid => new InAppBillingPurchase { Id = "1", ProductId = PublicAdsIds.DonateAppId, State = PurchaseState.Purchased };

            public Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase) => Task.FromResult(true);
            public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType) => Task.FromResult<IEnumerable<InAppBillingPurchase>>(new[] { Paid });
            public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload) => Task.FromResult(Paid);
            public Task DisconnectAsync() => Task.CompletedTask;
        }

        /// <summary>
        /// Restoring in finally means a failed assertion still leaves the previous network and
        /// store for later tests. Passing CrossInAppBilling.Current pins only the network.
        /// </summary>
        static void WithNetwork(bool connected, IInAppBilling billing, Action test)
        {
            var network = CrossConnectivity.Current;
            var store = CrossInAppBilling.Current;
            CrossConnectivity.Current = new Network { IsConnected = connected };
            CrossInAppBilling.Current = billing;
            try
            {
                test();
            }
            finally
            {
                CrossConnectivity.Current = network;
                CrossInAppBilling.Current = store;
            }
        }

        [Fact]
        public void MainPageShowsTheProgramShowsOneInterstitialAndArmsTheNextReminder()
        {
            WithNetwork(true, CrossInAppBilling.Current, () =>
            {
                using (var phone = new TestPhone())
                {
                    phone.SaveProgram();
                    phone.WaitForMainPage();
                    Assert.Contains("Schedule: " + SystemStrings.MainPage_Normal, phone.Screen);
                    Assert.Contains(SystemStrings.MainPage_AlarmType + SystemStrings.MainPage_NoAlarm, phone.Screen);
                    Assert.Contains(string.Format(SystemStrings.MainPage_TotalSmokedCigg, 0), phone.Screen);
                    Assert.Contains(SystemStrings.DisableAdsPage_DisableAds, phone.Screen);

                    // The first reminder is the hour with the lowest AlarmOrder; the phone must
                    // print exactly that time and hold it as its only alarm.
                    var first = new Database(phone.DatabasePath).GetProgramHourList().Result.OrderBy(h => h.AlarmOrder).First();
                    phone.WaitFor("(alarm set for " + first.ReminderDate.ToString("yyyy-MM-dd HH:mm:ss") + ")", true);
                    Assert.Equal(new[] { first.ReminderDate }, phone.Phone.Alarms);

                    phone.Type("Options", "back");
                    phone.WaitForMainPage();
                    phone.Type("Day : 3");
                    phone.WaitFor("== Day Details ==");
                    Assert.Contains(string.Format(SystemStrings.ViewDayDetails_Day, 3), phone.Screen);
                    // Single counts matches in the phone's whole output, so leaving for Options,
                    // coming back and opening day 3 together show just one interstitial.
                    Assert.Single(Regex.Matches(phone.Output.ToString(), "interstitial ad"));
                }
            });
        }

        [Fact]
        public void DayDetailsCountBothSwitchesAndLeavingSavesThemToTheMainPageTotal()
        {
            using (var phone = new TestPhone())
            {
                // An Entry target takes a value after a space, so "numberOfCigPerDay 11" types 11
                // into that field.
                phone.Type("English", "numberOfCigPerDay 11", "Next", "Next", "Next", "toggledAlarmTimeNumCiggTwo", "Save");
                phone.WaitForMainPage();
                phone.Type("Day : 1");
                phone.WaitFor("1,2");
                var row = phone.Screen.Split('\n').First(l => l.Contains("1,2"));
                // The row for the first reminder holds two switches; their shown numbers are taken
                // from each "[n] (off)" so that they can be typed.
                var switches = Regex.Matches(row, @"\[(\d+)\] \(off\)").Select(m => m.Groups[1].Value).ToList();
                Assert.Equal(2, switches.Count);
                // 11 cigarettes in pairs: the last reminder has one cigarette and one switch.
                var last = phone.Screen.Split('\n').Last(l => l.Contains("(off)"));
                Assert.Contains("  11  ", last);
                Assert.Single(Regex.Matches(last, @"\(off\)"));

                phone.Type(switches[0], switches[1]);
                // Both switches of one reminder count, so the day's total is 2.
                Assert.Contains(string.Format(SystemStrings.ViewDayDetails_TotalSmoked, 2), phone.Screen);

                phone.Type("back");
                phone.WaitFor(string.Format(SystemStrings.MainPage_TotalSmokedCigg, 2));
                // Leaving the page saved the switches: the main page total reads 2, and day 1's
                // first hour has both set in the file.
                var hour = new Database(phone.DatabasePath).GetProgramHourList(1).Result.First();
                Assert.True(hour.IsChecked && hour.IsCheckedCigaretteTwo);
            }
        }

        [Fact]
        public void OptionsStartFromTheSavedAlarmSaveOnLeavingButNotOnCancelAndShareAndRate()
        {
            using (var phone = new TestPhone())
            {
                // Polls the file until the first program's NotificationType reaches the given
                // value; below, 1 follows the notification switch and 2 the box alarm.
                Func<int, bool> saved = type => TestPhone.WaitUntil(() => new Database(phone.DatabasePath).GetMainProgramsAsync().Result[0].NotificationType == type);
                phone.SaveProgram("toggledAlarmNotification");
                phone.Type("Options");
                Assert.Matches(SystemStrings.AlarmOptions_AlarmNotification + @"  \[\d+\] \(on\)", phone.Screen);

                // Cancel leaves without saving, so the type stays 1 from the saved program.
                phone.Type("toggledAlarmBox", "Cancel");
                phone.WaitForMainPage();
                Assert.Equal(1, new Database(phone.DatabasePath).GetMainProgramsAsync().Result[0].NotificationType);

                // Leaving by back saves the new box alarm choice.
                phone.Type("Options", "toggledAlarmBox", "alarmSound1", "back");
                phone.WaitForMainPage();
                Assert.Contains(SystemStrings.MainPage_BoxAlarm, phone.Screen);
                Assert.True(saved(2));

                // A new pick stops the clip still playing.
                phone.Type("Options", "defaultToggledSound", "alarmSound2");
                // The regex needs the release of tone1 printed after "> alarmSound2" and before
                // tone3 plays.
                Assert.Matches(@"> alarmSound2\s+\(sound: release tone1\)\s+\(sound: play tone3\)", phone.Output.ToString());

                phone.Type("BtnShareThisApp", "BtnRateThisApp");
                // Share and rate reach other apps only as printed intents: a SEND chooser with
                // plain text, and a VIEW of the app's URL.
                Assert.Contains("(open: share chooser \"Share via\": android.intent.action.SEND text/plain", phone.Output.ToString());
                Assert.Contains("(open: android.intent.action.VIEW " + PublicAdsIds.ApplicationURL + ")", phone.Output.ToString());

                // Back from the other app, a change is still saved.
                phone.Type("toggledAlarmNotification", "Save");
                phone.WaitForMainPage();
                Assert.Contains(SystemStrings.MainPage_AlarmType + SystemStrings.MainPage_NotificationAlarm, phone.Screen);
                Assert.True(saved(1));
            }
        }

        [Fact]
        public void ResetAsksAndOnYesEmptiesEveryTableAndStartsOver()
        {
            using (var phone = new TestPhone())
            {
                phone.SaveProgram();
                phone.Type("Options", "BtnResetApp");
                Assert.Contains(SystemStrings.OptionsPagexaml_ResetConfirm, phone.Screen);

                phone.Type(SystemStrings.OptionsPagexaml_ResetNo);
                phone.WaitForMainPage();

                // Yes empties all four tables, sends the app back to the language page and leaves
                // the in-memory main program with Id -1.
                phone.Type("Options", "BtnResetApp", SystemStrings.OptionsPagexaml_ResetYes);
                phone.WaitFor("== Languages ==");
                var database = new Database(phone.DatabasePath);
                Assert.Empty(database.GetMainProgramsAsync().Result);
                Assert.Empty(database.GetProgramDays().Result);
                Assert.Empty(database.GetProgramHourList().Result);
                Assert.Empty(database.GetLanguageModelList().Result);
                Assert.Equal(-1, PublicDataAccess.mainProgram.Id);
            }
        }

        [Fact]
        public void PayingWithTheUnpaidStoreBuysNothingAndWithoutNetworkWarns()
        {
            WithNetwork(true, CrossInAppBilling.Current, () =>
            {
                using (var phone = new TestPhone())
                {
                    phone.SaveProgram();
                    // With the network up and the default unpaid store, paying returns to the main
                    // page with nothing bought: IsDonate stays false and the disable ads entry is
                    // still shown.
                    phone.Type(SystemStrings.DisableAdsPage_DisableAds, "btnPayss");
                    phone.WaitForMainPage();
                    Assert.False(new Database(phone.DatabasePath).GetMainProgramsAsync().Result[0].IsDonate);
                    Assert.Contains(SystemStrings.DisableAdsPage_DisableAds, phone.Screen);

                    ((Network)CrossConnectivity.Current).IsConnected = false;
                    phone.Type(SystemStrings.DisableAdsPage_DisableAds, "btnPayss");
                    Assert.Contains("No internet connection..", phone.Screen);
                }
            });
        }

        [Fact]
        public void APaidPurchaseDisablesTheAds()
        {
            using (var phone = new TestPhone())
            {
                phone.SaveProgram();
                // The paid store is swapped in only after the program is saved, so just the
                // payment meets it. Ads then turn off in memory and in the file, and neither the
                // banner nor the disable ads entry is printed.
                WithNetwork(true, new PaidBilling(), () =>
                {
                    phone.Type(SystemStrings.DisableAdsPage_DisableAds, "btnPayss");
                    phone.WaitForMainPage();
                    Assert.True(PublicDataAccess.DisableAds);
                    Assert.True(new Database(phone.DatabasePath).GetMainProgramsAsync().Result[0].IsDonate);
                    Assert.DoesNotContain("ad banner", phone.Screen);
                    Assert.DoesNotContain(SystemStrings.DisableAdsPage_DisableAds, phone.Screen);
                });
            }
        }
    }
}
