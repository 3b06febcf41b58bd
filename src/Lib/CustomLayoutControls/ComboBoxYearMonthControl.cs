/*
 * A horizontal row with an upper-cased title label, a year picker and a month picker. LoadComboBox
 * fills each picker together with a parallel list of SelectedListItem, so a picker index maps to
 * the list entry at the same index. GetYear, GetMonth and SetResult all go through those lists.
 * Both pickers raise the single ComboBoxChanged event, passing the picked index and the value as
 * both a string and an int. Until LoadComboBox runs, both pickers are empty and the getters return
 * 0.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

using Wellevel.Lib.Core;
using static Wellevel.Lib.Core.FormDelegates;
using Wellevel.Lib.CustomControls;
using Wellevel.Lib.Helpers;

namespace Wellevel.Lib.CustomLayoutControls
{
    public class ComboBoxYearMonthControl : StackLayout
    {
        #region Events

        /// <summary>
        /// Starts as an empty lambda, so the picker handlers can raise it without a null check.
        /// </summary>
        public event ComboBoxChangedHandler ComboBoxChanged = (sender, index, value, data) => { };

        #endregion

        #region Control Defines

        private MyPicker ctrlComboBoxYear;
        private MyPicker ctrlComboBoxMonth;
        /// <summary>
        /// These lists must stay the same length and order as the picker Items. GetYear, GetMonth
        /// and SetResult depend on index i meaning the same entry in both.
        /// </summary>
        private List<SelectedListItem> comboBoxYearList;
        private List<SelectedListItem> comboBoxMonthList;

        #endregion

        public ComboBoxYearMonthControl(string title)
        {
            #region Instances
            this.comboBoxYearList = new List<SelectedListItem>();
            this.comboBoxMonthList = new List<SelectedListItem>();
            #endregion

            #region Form Configuration
            Orientation = StackOrientation.Horizontal;
            HorizontalOptions = LayoutOptions.Fill;
            Padding = new Thickness(15, 10, 15, 10);
            HeightRequest = 30;
            BackgroundColor = Color.FromHex("4e5151");
            #endregion

            #region Control Configuration

            var ctrlLbName = new Label
            {
                FontSize = 12,
                TextColor = Theme.TabMenuTextColor,
                Text = title.ToUpper(),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 110,
                MinimumWidthRequest = 110
            };

            this.ctrlComboBoxYear = new MyPicker
            {
                TextColor = Theme.CellLightValueTextColor,
                HeightRequest = 20,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = Color.FromHex("cecece")
            };

            // This fires on user picks and also when code sets SelectedIndex, as LoadComboBox and
            // SetResult do. When no item is selected, GetYear returns 0, so the event carries "0"
            // and 0.
            this.ctrlComboBoxYear.SelectedIndexChanged += (sender, e) =>
            {
                this.ComboBoxChanged(this, ctrlComboBoxYear.SelectedIndex, this.GetYear().ToString(), this.GetYear());
            };

            this.ctrlComboBoxMonth = new MyPicker
            {
                TextColor = Theme.CellLightValueTextColor,
                HeightRequest = 20,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = Color.FromHex("cecece")
            };

            this.ctrlComboBoxMonth.SelectedIndexChanged += (sender, e) =>
            {
                // Month events have the same shape as year events, so a handler can only tell them
                // apart by the value range or by checking which picker changed.
                this.ComboBoxChanged(this, ctrlComboBoxMonth.SelectedIndex, this.GetMonth().ToString(), this.GetMonth());
            };

            this.Children.Add(ctrlLbName);            
            this.Children.Add(this.ctrlComboBoxYear);            
            this.Children.Add(this.ctrlComboBoxMonth);

            #endregion
        }

        #region Methods

        public void LoadComboBox(int minYear, int maxYear)
        {
            #region Yıl ComboBox İşlemleri

            // The picker items and the list are cleared together, so they stay aligned when the
            // picker is reloaded.
            this.ctrlComboBoxYear.Items.Clear();
            this.comboBoxYearList.Clear();            
            int index = 0;

            // Runs from maxYear down to minYear inclusive, since i > minYear - 1 is the same as i
            // >= minYear. For example, max 5 and min 3 give the items 5, 4, 3. If minYear is
            // greater than maxYear, the year picker stays empty.
            for (int i = maxYear; i > minYear - 1; i--)
            {
                this.comboBoxYearList.Add(new SelectedListItem
                {
                    Text = i.ToString(),
                    Value = i.ToString(),
                });
                this.ctrlComboBoxYear.Items.Add(i.ToString());

                // The current year is preselected only when it falls in the range. Otherwise this
                // loop selects nothing.
                if (i == DateTime.Now.Year) this.ctrlComboBoxYear.SelectedIndex = index;

                index++;
            }

            #endregion

            #region Ay ComboBox İşlemleri

            this.ctrlComboBoxMonth.Items.Clear();
            this.comboBoxMonthList.Clear();
            
            // Display text is the month name. Value is the month number as a string, 1 to 12,
            // which is compared against DateTime.Now.Month below to preselect the current month.
            this.comboBoxMonthList.Add(new SelectedListItem() { Text = "Ocak", Value = "1" });
            this.comboBoxMonthList.Add(new SelectedListItem() { Text = "Şubat", Value = "2" });
            this.comboBoxMonthList.Add(new SelectedListItem() { Text = "Mart", Value = "3" });
            this.comboBoxMonthList.Add(new SelectedListItem() { Text = "Nisan", Value = "4" });
            this.comboBoxMonthList.Add(new SelectedListItem() { Text = "Mayıs", Value = "5" });
            this.comboBoxMonthList.Add(new SelectedListItem() { Text = "Haziran", Value = "6" });
            this.comboBoxMonthList.Add(new SelectedListItem() { Text = "Temmuz", Value = "7" });
            this.comboBoxMonthList.Add(new SelectedListItem() { Text = "Ağustos", Value = "8" });
            this.comboBoxMonthList.Add(new SelectedListItem() { Text = "Eylül", Value = "9" });
            this.comboBoxMonthList.Add(new SelectedListItem() { Text = "Ekim", Value = "10" });
            this.comboBoxMonthList.Add(new SelectedListItem() { Text = "Kasım", Value = "11" });
            this.comboBoxMonthList.Add(new SelectedListItem() { Text = "Aralık", Value = "12" });

            index = 0;
            foreach (var cbl in this.comboBoxMonthList)
            {
                this.ctrlComboBoxMonth.Items.Add(cbl.Text);
                if (cbl.Value == DateTime.Now.Month.ToString())
                    this.ctrlComboBoxMonth.SelectedIndex = index;

                index++;
            }

            #endregion
        }

        /// <summary>
        /// Finds the entry by comparing string values. With years 5, 4, 3, passing 4 selects index
        /// 1. When there is no match, the index reaches Count and the selection is cleared to -1,
        /// for example with month 13. An empty list leaves its picker untouched.
        /// </summary>
        public void SetResult(int year, int month)
        {
            if (this.comboBoxYearList.Count > 0)
            {
                int index = 0;
                foreach (var cbl in this.comboBoxYearList)
                {
                    if (cbl.Value == year.ToString()) break;
                    index++;
                }

                this.ctrlComboBoxYear.SelectedIndex = index < this.comboBoxYearList.Count ? index : -1;
            }

            if (this.comboBoxMonthList.Count > 0)
            {
                int index = 0;
                foreach (var cbl in this.comboBoxMonthList)
                {
                    if (cbl.Value == month.ToString()) break;
                    index++;
                }

                this.ctrlComboBoxMonth.SelectedIndex = index < this.comboBoxMonthList.Count ? index : -1;
            }
        }

        /// <summary>
        /// Returns 0 when nothing is selected, when the index falls outside the list, or when the
        /// stored value fails to parse through ToInt.
        /// </summary>
        public int GetYear()
        {
            var selectedIndex = this.ctrlComboBoxYear.SelectedIndex;
            if (selectedIndex < 0 || selectedIndex >= this.comboBoxYearList.Count)
                return 0;

            return this.comboBoxYearList[selectedIndex].Value.ToInt();
        }

        public int GetMonth()
        {
            var selectedIndex = this.ctrlComboBoxMonth.SelectedIndex;
            if (selectedIndex < 0 || selectedIndex >= this.comboBoxMonthList.Count)
                return 0;

            return this.comboBoxMonthList[selectedIndex].Value.ToInt();            
        }

        #endregion
    }
}
