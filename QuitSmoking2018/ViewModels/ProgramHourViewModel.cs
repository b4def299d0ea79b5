/*
 * Loads the hour entries of the selected day into an observable collection for binding. Before
 * each reload it saves check marks that were changed in the current entries.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Collections.ObjectModel;

using QuitSmoking2018.Models;
using System.Linq;
using QuitSmoking2018.Classes;

namespace QuitSmoking2018.ViewModels
{
    public class ProgramHourViewModel : BaseViewModel
    {
        public ObservableCollection<ProgramHour> Items { get; set; }

        public Command LoadItemsCommand { get; set; }

        public ProgramHourViewModel()
        {
            Items = new ObservableCollection<ProgramHour>();

            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
        }

        
        /// <summary>
        /// The IsBusy guard drops overlapping calls, and the finally block clears it even after an
        /// error.
        /// </summary>
        private async Task ExecuteLoadItemsCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;
               
            try
            {
                var items = await App.Database.GetProgramHourList(PublicDataAccess.SelectedDayId);

                // The fresh rows are compared with Items by position. At the first IsChecked
                // difference, all current Items are saved and the rows are read again, so the
                // user's ticks survive the reload.
                if (Items.Count > 0)
                {
                    for (int i = 0; i < Items.Count; i++)
                    {
                        if (Items[i].IsChecked != items[i].IsChecked)
                        {
                            await App.Database.UpdateProgramHour(Items.ToList());
                            items = await App.Database.GetProgramHourList(PublicDataAccess.SelectedDayId);
                            break;
                        }
                    }
                }

                // The same collection is cleared and refilled, not replaced, so bindings to Items
                // stay attached.
                Items.Clear();

                foreach (var item in items)
                {
                    Items.Add(item);
                }

                IsBusy = false;
            }
            catch (Exception ex)
            {
                await App.LogError(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
