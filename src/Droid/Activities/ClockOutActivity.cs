/*
 * Shows a pending clock-out and posts it to the server. The record arrives as ClockingData JSON in
 * the "ClockOutData" intent extra. The screen shows the ops name and number, the check-in date and
 * time from Clocking.CheckedIN, the check-out date and time from ResDate, and the worked time.
 * Tapping Clockout posts the record to "api/clocking/out". On success the app moves to
 * MenuActivity in a cleared task. Otherwise it toasts the server's message or the status code and
 * stays open for a retry. Cancel returns to MenuActivity without posting.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using System;
using ClockInOut.Models;
using ClockInOut.Droid;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using ClockInOut.Droid.Helpers;
using System.Net.Http;
using Android.Content;
using Android.Views;

namespace ClockInOut.Droid.Activities
{
	[Activity(Label = "ClockOutActivity")]
    public class ClockOutActivity : Activity
    {
		private RestClient client = ClockInOut.Droid.Helpers.API.GetClient();

        protected override void OnCreate(Bundle savedInstanceState)
        {
			// Must precede SetContentView; Android rejects window features requested after content
			// is set.
			RequestWindowFeature(WindowFeatures.NoTitle);
			base.OnCreate(savedInstanceState);
            
            SetContentView(Resource.Layout.clockout);

			string data = Intent.GetStringExtra("ClockOutData") ?? "Data not available";
			var clockingData = JsonConvert.DeserializeObject<ClockingData>(data);


			LinearLayout Clockout = FindViewById<LinearLayout>(Resource.Id.Clockout);
			LinearLayout Cancel = FindViewById<LinearLayout>(Resource.Id.Cancel);

			TextView opsName = FindViewById<TextView>(Resource.Id.opsName_Textview);
			TextView opsNumber = FindViewById<TextView>(Resource.Id.opsNumber_Textview);

			TextView CheckInDate = FindViewById<TextView>(Resource.Id.checkInDate_Textview);
			TextView CheckInTime = FindViewById<TextView>(Resource.Id.checkInTime_Textview);

			TextView CheckOutDate = FindViewById<TextView>(Resource.Id.checkOutDate_Textview);
			TextView CheckOutTime = FindViewById<TextView>(Resource.Id.checkOutTime_Textview);

			TextView workedHrs = FindViewById<TextView>(Resource.Id.workedHrs_Textview);


			opsName.Text = clockingData.OpsName;
			opsNumber.Text = clockingData.OpsNumber;
			CheckInDate.Text = clockingData.Clocking.CheckedIN.ToShortDateString();
			CheckInTime.Text = clockingData.Clocking.CheckedIN.ToShortTimeString();
			CheckOutDate.Text = clockingData.ResDate.Date.ToShortDateString();
			CheckOutTime.Text = clockingData.ResDate.ToShortTimeString();
			// WorkedHrs is read as a count of minutes: 135 gives a TimeSpan of 2 h 15 min.
			TimeSpan t = TimeSpan.FromMinutes(clockingData.Clocking.WorkedHrs);
			// Casting TotalHours keeps the hours past 24 instead of rolling them into days. "mm"
			// gives only the 0–59 minute part, so 135 shows "02 h : 15 m" and 1500 shows "25 h :
			// 00 m".
			workedHrs.Text = ((int)t.TotalHours).ToString("00") + " h : " + t.ToString(@"mm")+" m";

			Clockout.Click += async (b,e) =>
			{
				// The final true makes the dialog indeterminate; it stays up until one of the
				// branches below dismisses it.
				var progressDialog = ProgressDialog.Show(this, "", "Saving Data...", true);
				RunOnUiThread(() => { progressDialog.SetProgressStyle(ProgressDialogStyle.Horizontal); });

				var request = new WebApiHelper();
				WebApiHelper.HttpClientResponse response = await request.Post("api/clocking/out", clockingData, WebApiHelper.HttpMethod.Post);
				if (response.isOK == true)
				{
					// Reassigning clockingData also changes the record a later tap would post,
					// since the click handler captures the variable.
					clockingData = JsonConvert.DeserializeObject<ClockingData>(response.Content);
					// The dialog is closed before navigating away and finishing, so it is not left
					// on a finished activity.
					RunOnUiThread(() => { progressDialog.Dismiss(); });
					Intent i = new Intent(this, typeof(MenuActivity));
					// NewTask with ClearTask makes MenuActivity the new task root, so Back cannot
					// reach this screen.
					i.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
					StartActivityForResult(i, 0);
					this.Finish();

				}
				else // Error received from the Webapi
				{
					// The error body is a ClockingData JSON with Message; an empty or other body
					// shows the status instead. clockingData keeps the record, so a retry posts it
					// again.
					ClockingData error = null;
					try
					{
						error = JsonConvert.DeserializeObject<ClockingData>(response.Content);
					}
					catch (JsonException) { }
					// This shows the server's Message when the body parsed and carried one;
					// otherwise it shows response.StatusCode.
					RunOnUiThread(() => { Toast.MakeText(this, error?.Message ?? response.StatusCode, ToastLength.Long).Show(); });
					RunOnUiThread(() => { progressDialog.Dismiss(); });


				}

			};
			Cancel.Click += (b, e) =>
			{

				Intent i = new Intent(this, typeof(MenuActivity));
				i.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
				StartActivityForResult(i, 0);
				this.Finish();

			};

		}

	}

}
