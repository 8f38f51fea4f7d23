/*
 * Shows the menu reached after login. The clock-in and clock-out buttons scan a QR code with
 * ZXing, post the scanned text to the clocking check service and open the matching screen with the
 * raw JSON reply. The status button opens StatusActivity directly. Logout deletes the stored token
 * and user data, then restarts MainActivity as a fresh task.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using ClockInOut.Droid.Helpers;
using ClockInOut.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using ZXing;
using ZXing.Mobile;

namespace ClockInOut.Droid.Activities
{
	/// <summary>
	/// Menu shown after login; every other screen returns here.
	/// </summary>
	[Activity(Label = "MenuActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class MenuActivity : Activity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			// Android accepts a window feature only before content is added, so this call has to
			// come ahead of SetContentView.
			RequestWindowFeature(WindowFeatures.NoTitle);
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.Menu);

			Button btnClockIN = FindViewById<Button>(Resource.Id.btnClockIN);
			Button btnClockOUT = FindViewById<Button>(Resource.Id.btnClockOUT);
			Button btnStatus = FindViewById<Button>(Resource.Id.btnStatus);
			Button btnLogout = FindViewById<Button>(Resource.Id.btnLogout);

			btnClockIN.Click += (b, e) => CheckOperator(typeof(ClockInActivity), "ClockInData");
			btnClockOUT.Click += (b, e) => CheckOperator(typeof(ClockOutActivity), "ClockOutData");
			btnStatus.Click += (b, e) => StartActivity(typeof(StatusActivity));
			btnLogout.Click += (b, e) =>
			{
				ISharedPreferences preferences = Application.Context.GetSharedPreferences("Variables", FileCreationMode.Private);
				ISharedPreferencesEditor editor = preferences.Edit();
				editor.Remove("token");
				editor.Remove("userData");
				editor.Remove("ObrovioUserData");
				editor.Commit();
				Intent i = new Intent(this, typeof(MainActivity));
				// ClearTask together with NewTask empties the back stack, so Back cannot return to
				// the menu once the user has logged out.
				i.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
				StartActivity(i);
				this.Finish();
			};
		}

		/// <summary>
		/// Scans the operator's ID card and opens the given screen with the service's ClockingData
		/// in the named extra. Clock OUT needs an open clocking; otherwise its Message is shown.
		/// </summary>
		private async void CheckOperator(Type screen, string extra)
		{
			var scanner = new MobileBarcodeScanner();
			var options = new MobileBarcodeScanningOptions
			{
				PossibleFormats = new List<BarcodeFormat>() { BarcodeFormat.QR_CODE }
			};
			scanner.UseCustomOverlay = false;
			scanner.TopText = "Hold the camera up to the QR code on your ID card\nAbout 5 inches away";
			scanner.BottomText = "Wait for the barcode to automatically scan!";

			var result = await scanner.Scan(options);
			// A null result means the scan ended without reading a code, for example when it was
			// cancelled.
			if (result == null)
			{
				Toast.MakeText(this, "Operator not found", ToastLength.Long).Show();
				return;
			}

			var progressDialog = ProgressDialog.Show(this, "", "Please Wait...", true);
			var request = new WebApiHelper();
			WebApiHelper.HttpClientResponse response = await request.Post("api/clocking/check?OpsNumber=" + result.Text, null, WebApiHelper.HttpMethod.Post);
			ClockingData data = null;
			try
			{
				// If the reply is not ClockingData JSON, data stays null, and the failure branch
				// below shows the status code text in its place.
				data = JsonConvert.DeserializeObject<ClockingData>(response.Content);
			}
			catch (JsonException) { }
			// Clock IN opens on any OK reply. Clock OUT also needs an open clocking: an OK reply
			// whose Clocking is null shows data.Message instead.
			if (response.isOK && (screen != typeof(ClockOutActivity) || data.Clocking != null))
			{
				Intent i = new Intent(this, screen);
				i.PutExtra(extra, response.Content);
				StartActivity(i);
			}
			else
			{
				RunOnUiThread(() => { Toast.MakeText(this, data?.Message ?? response.StatusCode, ToastLength.Long).Show(); });
			}
			// The dialog is dismissed on both branches, after the next screen has been started or
			// the toast has been shown.
			RunOnUiThread(() => { progressDialog.Dismiss(); });
		}
	}
}
