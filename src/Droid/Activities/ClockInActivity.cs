/*
 * Shows one clock-in record and posts it to the server when the user confirms. The record arrives
 * as ClockingData JSON in the "ClockInData" intent extra and fills the ops name, ops number, date
 * and time fields. Tapping Clockin posts that same record to "api/clocking/in". On success a
 * non-cancelable dialog appears, and its OK button returns to MenuActivity in a cleared task. On
 * failure a toast shows the response status code. Cancel returns to MenuActivity the same way
 * without posting anything.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using System;
using ClockInOut.Models;
using ClockInOut.Droid;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using ClockInOut.Droid.Helpers;
using System.Net.Http;
using Android.Content;

namespace ClockInOut.Droid.Activities
{
    [Activity(Label = "ClockInActivity")]
    public class ClockInActivity : Activity
    {
		private RestClient client = ClockInOut.Droid.Helpers.API.GetClient();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The no-title feature must be requested before any content is added, so it comes
            // ahead of SetContentView.
            RequestWindowFeature(WindowFeatures.NoTitle);
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.clockin);

			LinearLayout Clockin = FindViewById<LinearLayout>(Resource.Id.Clockin);
			LinearLayout Cancel = FindViewById<LinearLayout>(Resource.Id.Cancel);

			TextView opsName = FindViewById<TextView>(Resource.Id.opsName_Textview);
			TextView opsNumber = FindViewById<TextView>(Resource.Id.opsNumber_Textview);
			TextView currentDate = FindViewById<TextView>(Resource.Id.currentDate_Textview);
			TextView currentTime = FindViewById<TextView>(Resource.Id.currentTime_Textview);



			string data = Intent.GetStringExtra("ClockInData") ?? "Data not available";
			// The deserialized record is captured by the Clockin handler and posted unchanged.
			var clockingData = JsonConvert.DeserializeObject<ClockingData>(data);

			opsName.Text = clockingData.OpsName;
			opsNumber.Text = clockingData.OpsNumber;
			// ResDate supplies both the shown date and the shown time.
			currentDate.Text = clockingData.ResDate.Date.ToShortDateString();
			currentTime.Text = clockingData.ResDate.ToShortTimeString();

			Clockin.Click += async (b, e) =>
			{
				// The final true makes the dialog indeterminate, so it spins until dismissed and
				// shows no real progress.
				var progressDialog = ProgressDialog.Show(this, "", "Clocking IN...", true);
				RunOnUiThread(() => { progressDialog.SetProgressStyle(ProgressDialogStyle.Horizontal); });
				var request = new WebApiHelper();
				WebApiHelper.HttpClientResponse response = await request.Post("api/clocking/in",clockingData, WebApiHelper.HttpMethod.Post);
				if (response.isOK == true)
				{
					AlertDialog.Builder alert = new AlertDialog.Builder(this);
					var regView = LayoutInflater.Inflate(Resource.Layout.AlertDialog, null);
					alert.SetView(regView);

					alert.SetTitle("Success");

					// Because SetCancelable(false) is set, OK is the only way to leave this
					// dialog.
					alert.SetPositiveButton("OK", (senderAlert, args) =>
					{
						Intent i = new Intent(this, typeof(MenuActivity));
						// NewTask with ClearTask makes MenuActivity the root of a fresh task, so
						// Back cannot return to this screen.
						i.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
						StartActivityForResult(i, 0);
						this.Finish();
					});



					alert.SetCancelable(false);

					Dialog dialog = alert.Create();
					dialog.Show();


				}
				else
				{
					RunOnUiThread(() => { Toast.MakeText(this, response.StatusCode, ToastLength.Long).Show(); });
				}
				// This runs after either branch; on success the Success dialog is already shown
				// above it.
				RunOnUiThread(() => { progressDialog.Dismiss(); });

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
