/*
 * Shows an operator's clockings for a chosen date range after the operator is identified by a QR
 * code or an NFC card. OnCreate builds the whole screen in code, and the Scan button offers a
 * choice between QrScan and NfcScan. QrScan passes the decoded text straight to GetClockings.
 * NfcScan only arms foreground dispatch and opens a waiting dialog; the card then arrives in
 * OnNewIntent, which reads the operator number and calls GetClockings. NfcScan therefore has to
 * run before OnNewIntent, which dismisses the _alert dialog that NfcScan stores. GetClockings
 * turns the spinner choice into a number, posts the request, and fills the list and total.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ZXing.Mobile;
using ClockInOut.Models;
using ClockInOut.Droid.Helpers;
using Newtonsoft.Json;
using System.Net.Http;
using Android.Graphics;
using Android.Nfc.Tech;
using Android.Nfc;
using Android.Views.Animations;
using System.Timers;
using Android.Util;
using RestSharp;

namespace ClockInOut.Droid.Activities
{
	/// <summary>
	/// Locks the screen to portrait orientation.
	/// </summary>
	[Activity(Label = "StatusActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class StatusActivity : Activity
	{
        /// <summary>
        /// Its current selection is read only when GetClockings runs, so changing it after a scan
        /// has no effect until the next scan.
        /// </summary>
        public Spinner dateSelect;
		
        public ListView ClockingListView;
        public NfcAdapter nfcAdapter;
        /// <summary>
        /// Holds the NFC waiting dialog opened in NfcScan; OnNewIntent dismisses it on success, on
        /// an unreadable card and on any exception.
        /// </summary>
        public AlertDialog _alert;
        public AlertDialog _loading;
        public TextView statusText;
        /// <summary>
        /// Shown only on the NFC path, in OnNewIntent, and hidden again at the end of every
        /// GetClockings call.
        /// </summary>
        public ProgressBar loader;
        //Declare client
        RestClient client = API.GetClient();
        /// <summary>
        /// The view tree is built in code without a layout resource; the AddView order fixes the
        /// vertical order: header image, date spinner, button row, status text, loader, then the
        /// list.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            //Hide title bar
            this.RequestWindowFeature(WindowFeatures.NoTitle);
            // The title feature is requested above, before SetContentView at the end of this
            // method, because Android needs window features set before content.
            base.OnCreate(savedInstanceState);
           
            LinearLayout ll = new LinearLayout(this);
            ll.Orientation = Orientation.Vertical;
            ImageView iv = new ImageView(this);
            iv.SetImageResource(Resource.Drawable.HeaderBar);
            iv.SetAdjustViewBounds(true);
            // Negative left and right padding set on the header image.
            iv.SetPadding(-5, 0, -5, 0);
            ll.AddView(iv);
            ll.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
           
            //Create an array of available choices
            ArrayList dateFilter = new ArrayList();
            // These strings must match the case labels in GetClockings exactly; a renamed entry
            // would leave dateParams at 0.
            dateFilter.Add("Today");
            dateFilter.Add("Last 7 days");
            dateFilter.Add("Last 30 days");
            dateFilter.Add("Current week");
            dateFilter.Add("Current month");
            //Create dropdown
            dateSelect = new Spinner(this);
            // ClientSelection draws the closed spinner and ClientDropDown draws each row of the
            // open list.
            ArrayAdapter dropdownAdapter = new ArrayAdapter(this, Resource.Layout.ClientSelection, dateFilter);
            dropdownAdapter.SetDropDownViewResource(Resource.Layout.ClientDropDown);
            dateSelect.Adapter = dropdownAdapter;

            LinearLayout.LayoutParams buttonParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            buttonParams.SetMargins(5, 3, 5, 3);
            buttonParams.Gravity = GravityFlags.Center;

            // Same as buttonParams except for a bottom margin of 8 instead of 3; it is used for
            // the status text.
            LinearLayout.LayoutParams wideButtonParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            wideButtonParams.SetMargins(5, 3, 5, 8);
            wideButtonParams.Gravity = GravityFlags.Center;

            ll.AddView(dateSelect);
            LinearLayout.LayoutParams layout = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            layout.SetMargins(1, 15, 1, 15);
            layout.Gravity = GravityFlags.Center;

            LinearLayout linearLayout = new LinearLayout(this);
            linearLayout.Orientation = Orientation.Horizontal;
            linearLayout.LayoutParameters = layout;

            Button btnScan = new Button(this);
            btnScan.SetBackgroundResource(Resource.Drawable.SmallButton);
            btnScan.SetTextColor(Color.ParseColor("#ffffff"));
            btnScan.Text = "Scan";
            btnScan.LayoutParameters = buttonParams;
            btnScan.Gravity = GravityFlags.Center;
            linearLayout.AddView(btnScan);
            Button btnBack = new Button(this);
            btnBack.SetBackgroundResource(Resource.Drawable.SmallButtonSquare);
            btnBack.SetTextColor(Color.ParseColor("#ffffff"));
            btnBack.Text = "Back";
            btnBack.LayoutParameters = buttonParams;
            btnBack.Gravity = GravityFlags.Center;
            linearLayout.AddView(btnBack);
            ll.AddView(linearLayout);
            statusText = new TextView(this);
            statusText.LayoutParameters = wideButtonParams;
            statusText.SetTextSize(Android.Util.ComplexUnitType.Dip, 18);
            statusText.Visibility = ViewStates.Gone;
            ll.AddView(statusText);
            loader = new ProgressBar(this);
            loader.Indeterminate = true;
            loader.Visibility = ViewStates.Gone;
            ll.AddView(loader);
            ClockingListView = new ListView(this);
            ll.AddView(ClockingListView);
          
            // The dialog cannot be cancelled, so the user has to pick QR (positive button, QrScan)
            // or NFC (neutral button, NfcScan) to close it.
            btnScan.Click += async (sender, e) => {
                
                AlertDialog.Builder scanActionBuilder = new AlertDialog.Builder(this);
                View view = LayoutInflater.Inflate(Resource.Layout.QrOrNfcScanDialog, null);
                scanActionBuilder.SetView(view);
                scanActionBuilder.SetTitle("Warning");
                scanActionBuilder.SetPositiveButton("QR", QrScan);
                scanActionBuilder.SetNeutralButton("NFC", NfcScan);
                scanActionBuilder.SetCancelable(false);
                scanActionBuilder.Create().Show();
                };
            btnBack.Click += (b, e) => {

                Intent intent = new Intent(this, typeof(MenuActivity));
                // ClearTask together with NewTask empties the task's back stack before
                // MenuActivity starts, and Finish also ends this activity.
                intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                StartActivityForResult(intent, 0);
                Finish();
                };

            //Add view to screen
            SetContentView(ll);




        }

        //QR Scan
        private async void QrScan(object sender, DialogClickEventArgs e)
        {
            MobileBarcodeScanner barcodeScanner = new MobileBarcodeScanner();
            // Only QR codes are accepted, so other barcode formats on the card are not decoded.
            MobileBarcodeScanningOptions options = new MobileBarcodeScanningOptions
            {
                PossibleFormats = new System.Collections.Generic.List<ZXing.BarcodeFormat>
                {
                    ZXing.BarcodeFormat.QR_CODE,

                },

                

            };
            //disable the overlay, plus change the status text (message shown above the button)
            barcodeScanner.UseCustomOverlay = false;
            
           
            //Scan QR code
            barcodeScanner.TopText = "Hold the camera up to the QR code on your ID card\nAbout 5 inches away";
            barcodeScanner.BottomText = "Wait for the barcode to automatically scan!";
           
          
            // Waits for the camera scanner to finish; a null result reaches the toast branch below
            // and no request is sent.
            ZXing.Result result = await barcodeScanner.Scan(options);
            
            if (result != null)
            {
                // The whole decoded QR text is used as the operator number, with no trimming.
                await GetClockings(result.Text);
                
            }
            else
            {
                Toast.MakeText(this, "Operator not found", ToastLength.Long).Show();
                
            }
 
            //End Qr Scan
        }
        private async void NfcScan(object sender, DialogClickEventArgs e)
        {
            nfcAdapter = NfcAdapter.GetDefaultAdapter(this.ApplicationContext);
            // The disabled case is checked first and returns; the null case below then handles
            // devices without an NFC adapter.
            if (nfcAdapter != null && !nfcAdapter.IsEnabled)
            {
                AlertDialog.Builder nfcDisabled = new AlertDialog.Builder(this);
                nfcDisabled.SetMessage("NFC is disabled.");
                nfcDisabled.SetNegativeButton("OK", (senderAlert, args) =>
                {
                    // Pressing OK opens MenuActivity instead of waiting for a card.
                    StartActivity(typeof(MenuActivity));
                });
                nfcDisabled.SetTitle("Warning");
                nfcDisabled.Create().Show();
                return;
            }
            
            if (nfcAdapter == null)
            {
                var alert = new AlertDialog.Builder(this).Create();
                alert.SetMessage("NFC is not supported on this device.");
                alert.SetTitle("NFC Unavailable");
                alert.Show();
            }
            else
            {
                //Scan NFC Tag
                IntentFilter tagDiscovered = new IntentFilter(NfcAdapter.ActionTagDiscovered);
                IntentFilter[] filters = new IntentFilter[] { tagDiscovered };
                // The PendingIntent targets this same activity with SingleTop, so a discovered tag
                // is delivered to OnNewIntent on the current instance instead of starting a new
                // one.
                Intent targetIntent = new Intent(this, this.GetType()).AddFlags(ActivityFlags.SingleTop);
                PendingIntent pendingIntent = PendingIntent.GetActivity(this, 0, targetIntent, 0);
                // Only ActionTagDiscovered intents are filtered, which is the action OnNewIntent
                // checks for.
                nfcAdapter.EnableForegroundDispatch(this, pendingIntent, filters, null);

                AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                View view = LayoutInflater.Inflate(Resource.Layout.NfcDialog, null);
                dialog.SetView(view);
                dialog.SetCancelable(false);
                // The dialog cannot be cancelled, so it stays open until OnNewIntent dismisses it.
                _alert = dialog.Show();
            }
            
        }
        /// <summary>
        /// Cuts trailing zero bytes by resizing to the last non-zero index plus one: {0x31, 0x32,
        /// 0x00, 0x00} gives index 1 and a length of 2. An all-zero array gives index -1 and an
        /// empty array, and the resized array is returned.
        /// </summary>
        public static byte[] TrimEnd(byte[] array)
        {
            int lastIndex = Array.FindLastIndex(array, b => b != 0);
            Array.Resize(ref array, lastIndex + 1);
            return array;
        }
        /// <summary>
        /// Receives the tag from foreground dispatch. A card that cannot be read closes the NFC
        /// dialog with a toast, so another scan can be started.
        /// </summary>
        protected override async void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            ///If NFC is found
            try
            {
                // Any intent other than a tag discovery is ignored and leaves the NFC dialog open.
                if (intent.Action.Equals(NfcAdapter.ActionTagDiscovered))
                {
                    
                    // MifareClassic.Get returns null for a tag that is not MIFARE Classic, so
                    // Connect then throws and the catch below reports the card as unreadable.
                    Tag tag = intent.GetParcelableExtra(NfcAdapter.ExtraTag) as Tag;
                    using MifareClassic mifareTag = MifareClassic.Get(tag);
                    mifareTag.Connect();
                
                    //If we are connected, try to authenticate with mifare and read Operator number from card
                    if (mifareTag.IsConnected)
                    {
                        byte[] operatorNumber, key;
                        bool auth = false;
                        int sectorCount = mifareTag.SectorCount;
                        key = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                     
                            // Only sector 1 is authenticated, with key A set to the key array
                            // above; that sector holds the block read below.
                            auth = mifareTag.AuthenticateSectorWithKeyA(1, key);
                        
                        //Read Mifare tag
                        if (auth == true)
                        {
                            // Block 4 is the first block of sector 1, so it is readable after the
                            // sector 1 authentication.
                            operatorNumber = mifareTag.ReadBlock(4);
                            // Releases the tag before the network request; the using declaration
                            // disposes it again when the method ends.
                            mifareTag.Dispose();
                            operatorNumber = TrimEnd(operatorNumber);
                            // Trailing zero padding is trimmed first so that the decoded string
                            // holds only the operator number.
                            string operatorNumberString = Encoding.UTF8.GetString(operatorNumber, 0, operatorNumber.Length);
                            RunOnUiThread(() => { _alert.Dismiss(); });
                            RunOnUiThread(() => { loader.Visibility = ViewStates.Visible; });
                            await GetClockings(operatorNumberString);
                           
                            
                        }
                        else
                        {
                            // A failed authentication closes the waiting dialog and shows a toast,
                            // so the user can tap Scan again.
                            RunOnUiThread(() => { _alert.Dismiss(); Toast.MakeText(this, "Card unreadable", ToastLength.Long).Show(); });
                        }

                    }

                }
            }
            catch (Exception)
            {
                // Catches every failure from reading the intent through GetClockings and reports
                // it as an unreadable card.
                RunOnUiThread(() => { _alert.Dismiss(); Toast.MakeText(this, "Card unreadable", ToastLength.Long).Show(); });
            }
        }
        /// <summary>
        /// Fetches the clockings for the operator and period, then fills the list and the total.
        /// Only a successful response changes the list; on failure the previous contents stay on
        /// screen, and a request that throws is shown as a toast.
        /// </summary>
        private async Task GetClockings(string OpsNumber)
        {

            // The progress dialog stays open until the end of this method, which dismisses it
            // after both success and failure.
            ProgressDialog progressDialog = ProgressDialog.Show(this, "", "Loading Data...", true);
            RunOnUiThread(() =>
            {
                progressDialog.SetProgressStyle(ProgressDialogStyle.Horizontal);
            }
            );
          
            //Depending on choice from the dropdown
            int dateParams = 0;
            ClockingData clockingData;
            string selectedItem = dateSelect.SelectedItem.ToString();
            // Maps the spinner text to the filter value sent to the API, for example "Last 30
            // days" gives 3; text not listed here keeps 0.
            switch (selectedItem)
            {
                case "Today":
                    
                    dateParams = 1;
                    break;
                case "Last 7 days":
                    dateParams = 2;
                    break;
                case "Last 30 days":
                    dateParams = 3;
                    break;
                case "Current week":
                    dateParams = 4;
                    break;
                case "Current month":
                    dateParams = 5;
                    break;
            }

            try
            {
                List<Clocking> mItems = new List<Clocking>();
                WebApiHelper request = new WebApiHelper();
                //Add Operator Number as parameter to the Api and also the date parameter for querying data
                //Response
                WebApiHelper.HttpClientResponse response = await request.Post("api/clocking/status?OpsNumber=" + OpsNumber + "&dateFilter=" + dateParams, null, WebApiHelper.HttpMethod.Post);
            
                if (response.isOK)
                {
                    //Get Response Data
                    //ContentData = JSON data that we get from the API
                    clockingData = Newtonsoft.Json.JsonConvert.DeserializeObject<ClockingData>(response.Content);


                    // A response with no clockings goes to the else branch, which clears the list
                    // and shows the no-data text.
                    if (clockingData.Clockings.Count() > 0)
                    {

                        //int to add total time in for all return clockings
                        int workTimeInTotal = 0;
                        //Add return data to a List of Clockings defined earlier
                        //Sort by Checked OUT
                        foreach (var clocking in clockingData.Clockings.OrderByDescending(x => x.CheckedOUT))
                        {

                            // Rows are copied in descending CheckedOUT order, so the latest
                            // check-out is listed first, and WorkedHrs is summed as minutes for
                            // the total.
                            mItems.Add(new Clocking
                            {
                                CheckedIN = clocking.CheckedIN,
                                CheckedOUT = clocking.CheckedOUT,
                                OpsName = clocking.OperatorName,
                                OpsNumber = clocking.OperatorNumber,
                                WorkedHrs = clocking.WorkedHrs,

                            });
                            //Add to total worked hours
                            workTimeInTotal += clocking.WorkedHrs;
                        }
                        //Change the time format to hh:mm
                        TimeSpan t = TimeSpan.FromMinutes(workTimeInTotal);
                        //Set worked in text
                        statusText.Text = "Worked in total: " + ((int)t.TotalHours).ToString("00") + " h : " + t.ToString(@"mm") + " m";
                        // The total above is formatted from minutes: 605 gives TotalHours 10.08,
                        // shown as 10, and a minute part of 05, so the text reads "Worked in
                        // total: 10 h : 05 m". Totals over a day still show full hours, for
                        // example 1500 minutes gives "25 h : 00 m".
                        statusText.Visibility = ViewStates.Visible;

                        //Add List of items to a StatusAdapter
                        StatusAdapter adapter = new StatusAdapter(this, mItems);

                        //Display result list on ClockingListView
                        ClockingListView.Adapter = adapter;

                    }
                    else
                    {
                        statusText.Text = "No data found.";
                        statusText.Visibility = ViewStates.Visible;
                        // An adapter with the empty list replaces any rows left from an earlier
                        // scan.
                        StatusAdapter adapter = new StatusAdapter(this, mItems);
                        ClockingListView.Adapter = adapter;
                    }
                }
            }
            catch (Exception ex)
            {
                // Network, parsing and null-reference errors all end here as a toast showing the
                // exception message.
                RunOnUiThread(() => { Toast.MakeText(this, ex.Message, ToastLength.Long).Show(); });
            }

            // Runs after both the try and the catch, so the progress dialog and the loader are
            // removed whether the request succeeded, was rejected or threw.
            RunOnUiThread(() =>
            {
                progressDialog.Dismiss();
            }
            );
            RunOnUiThread(() =>
            {
                loader.Visibility = ViewStates.Gone;
            }
            );
        }
    }
}
