/*
 * Feeds a list of Clocking records into a list view, one row per record, using the
 * ClockingStatusList layout. The constructor keeps the list by reference, so Count and the indexer
 * read it as it currently stands. GetView fills each row's check-in text, check-out text and
 * worked time, and reuses a recycled row when the list view supplies one.
 */
using Android.Views;
using Android.Widget;
using ClockInOut.Models;
using System;
using System.Collections.Generic;

namespace ClockInOut.Droid.Helpers
{
    class StatusAdapter : BaseAdapter<Clocking>
    {
        private List<Clocking> mItems;

        private Android.Content.Context mContext;
        public StatusAdapter(Android.Content.Context context, List<Clocking> items)
        {
            mItems = items;
            mContext = context;
        }

        public override int Count
        {
            get
            {
                return mItems.Count;
            }
        }

        /// <summary>
        /// Row ids are list positions, not ClockingID values, so an item's id changes when items
        /// shift.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override Clocking this[int position]
        {
            get
            {
                return mItems[position];
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            if (row == null)
            {
                // The row is inflated without a parent and is not attached, because the list view
                // attaches the returned row itself.
                row = LayoutInflater.From(mContext).Inflate(Resource.Layout.ClockingStatusList, null, false);
            }

            TextView checkedInDate = row.FindViewById<TextView>(Resource.Id.txtClockInDate);
            checkedInDate.Text = mItems[position].CheckedIN.ToShortDateString() + " at "+ mItems[position].CheckedIN.ToShortTimeString();

            TextView checkedOutDate = row.FindViewById<TextView>(Resource.Id.txtClockOutDate);
            // CheckedOUT is null while the clocking is still open; that row shows no check-out.
            var co = mItems[position].CheckedOUT;
            checkedOutDate.Text = co == null ? "" : co.Value.ToShortDateString() + " at " + co.Value.ToShortTimeString();

            // WorkedHrs is treated as minutes: 135 gives 02 h : 15 m, 1500 gives 25 h : 00 m.
            TimeSpan time = TimeSpan.FromMinutes(mItems[position].WorkedHrs);

            TextView workedHrs = row.FindViewById<TextView>(Resource.Id.txtHrsWorked);
            // Hours are truncated to a whole number and padded to at least two digits, so 6000
            // minutes prints 100 h : 00 m. The mm format gives only the minutes part of the
            // TimeSpan.
            workedHrs.Text = ((int)time.TotalHours).ToString("00") + " h : " + time.ToString(@"mm") + " m";

            return row;
        }
    }
}
