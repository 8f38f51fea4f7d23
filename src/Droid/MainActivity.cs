/*
 * Runs the login screen. Typed credentials, or credentials read from a scanned QR code, are
 * exchanged for a bearer token, and the user record is then fetched. Both are saved in the
 * Variables preferences, after which MenuActivity opens and this activity finishes. On creation, a
 * remembered user whose customer is flagged isOBROVIO is checked against the server and sent
 * straight on when the check succeeds. Login makes blocking RestSharp calls and is started on a
 * background task, so its toasts go through RunOnUiThread, and a continuation dismisses the
 * progress dialog when the task ends.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content;
using ClockInOut.Droid.Models;
using ClockInOut.Droid.Activities;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System;
using RestSharp;
using System.Net.Cache;
using ClockInOut.Droid.Helpers;
using static ClockInOut.Droid.Helpers.WebApiHelper;
using ClockInOut.Models;
using System.Collections.Generic;
using ZXing;
using ZXing.Mobile;
using System.Net.NetworkInformation;
using Android.Content.PM;
using Android.Views;

namespace ClockInOut.Droid
{
    [Activity(Label = "ClockInOut.Droid", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait)]
	public class MainActivity : Activity
    {
        /// <summary>
        /// Each activity instance gets its own RestClient, pointed at the address from
        /// API.GetClient.
        /// </summary>
        RestClient client = API.GetClient();
        /// <summary>
        /// Read once from the installed package's version name when the class is first used, and
        /// shown as v followed by that name.
        /// </summary>
        public static string APP_VERSION = Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName;
        /// <summary>
        /// Filled by Login from the api/user/username response.
        /// </summary>
        AspNetUser user;
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Window features must be requested before SetContentView is called.
            RequestWindowFeature(WindowFeatures.NoTitle);
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Login);

            Button btnLogin = FindViewById<Button>(Resource.Id.btnLogin);

            TextView txtVersion = FindViewById<TextView>(Resource.Id.txtVersion);
            txtVersion.Text = "v" + APP_VERSION;
            // The scanner is initialized here so that ScanQRLogin can open it later.
            ZXing.Mobile.MobileBarcodeScanner.Initialize(Application);

            /////////////////OBROVIO CHECK//////////////
            ISharedPreferences preferences1 = Application.Context.GetSharedPreferences("Variables", FileCreationMode.Private);
            // True only after a user whose customer has isOBROVIO logged in successfully; cleared
            // below when the server rejects the stored identity.
            bool isObrovioUser = preferences1.GetBoolean("ObrovioUserData", false);
            // OnCreate awaits the server check below, so the login button handler is wired only
            // after that check has finished.
            if (isObrovioUser == true)
            {
                var progressDialog2 = ProgressDialog.Show(this, "", "Please Wait...", true);
                RunOnUiThread(() => progressDialog2.SetProgressStyle(ProgressDialogStyle.Horizontal));
                var userObrovio = LocalData.GetUser();
                string token = LocalData.GetToken();
                var apiService = new WebApiHelper();
                // Posts with no body and with the stored bearer token. A success status on its own
                // is taken to mean the stored identity is still accepted.
                var resultObrovio = await apiService.Post("api/user/idurl?u="+ userObrovio.Id, null, HttpMethod.Post);
                RunOnUiThread(() => progressDialog2.Dismiss());
                if (resultObrovio.isOK)
                {
                    StartActivity(typeof(MenuActivity));
                    Finish();
                }else
                {
                    // On rejection the flag is cleared and a new MainActivity starts in a fresh
                    // task, so the relaunch shows the login form and skips this check.
                    ISharedPreferences preferences3 = Application.Context.GetSharedPreferences("Variables", FileCreationMode.Private);
                    ISharedPreferencesEditor editor3 = preferences3.Edit();
                    editor3.PutBoolean("ObrovioUserData", false);
                    editor3.Commit();
                    Intent mainActivity = new Intent(this, typeof(MainActivity));
                    mainActivity.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                    StartActivityForResult(mainActivity, 0);
                    Finish();
                }

            }

            btnLogin.Click += (object sender, System.EventArgs e) =>
            {
                var progressDialog2 = ProgressDialog.Show(this, "", "Logging in...", true);
                RunOnUiThread(() => progressDialog2.SetProgressStyle(ProgressDialogStyle.Spinner));
                /////////////////MAKING A BACKGROUND THREAD/////////////////////////

                Task.Run(() =>
                {
                    // An empty QR string means only the typed credentials are used.
                    this.Login("");

                }).ContinueWith((result) => {RunOnUiThread(() => progressDialog2.Dismiss());});
            };
        }
        private void Login(string scannedQR)
        {
            try
            {
                EditText txtUserName = FindViewById<EditText>(Resource.Id.txtLoginUser);
                EditText txtPassword = FindViewById<EditText>(Resource.Id.txtPassword);

                string userName = txtUserName.Text.Trim();
                string password = txtPassword.Text.Trim();

                // A scanned code is posted as a JSON body to api/user/qr. If that succeeds, the
                // returned username and passwordHash replace the typed values; otherwise the typed
                // ones are sent.
                if (!string.IsNullOrEmpty(scannedQR))
                {
                    //send to api to get user and password
                    var request1 = new RestRequest("api/user/qr", Method.POST);
                    request1.AddJsonBody(scannedQR);

                    IRestResponse response1 = client.Execute(request1);

                    QRLogin qrLoginObj = null;

                    if (response1.IsSuccessful)
                    {
                        qrLoginObj = JsonConvert.DeserializeObject<QRLogin>(response1.Content);
                        userName = qrLoginObj.username;
                        password = qrLoginObj.passwordHash;
                    }
                }

                // Form-encoded OAuth2 password grant against the token endpoint; a failure status
                // leads to the invalid credentials toast.
                var request = new RestRequest("token", Method.POST);

                request.AddParameter("UserName", userName);
                request.AddParameter("Password", password);
                request.AddParameter("grant_type", "password");

                IRestResponse response = client.Execute(request);

                LoginResponseModel responseData = null;
                if (response.IsSuccessful)
                {
                    string responseContent = response.Content;
                    responseData = JsonConvert.DeserializeObject<LoginResponseModel>(responseContent);

                    // The token is saved before the user lookup so that WebApiHelper calls can
                    // send it. AddData returns true unconditionally, so this branch is always
                    // taken.
                    var success = LocalData.AddData("token", responseData.access_token);
                    if (success)
                    {
                        responseData.UserName = userName;
                        // The whole token response, with the typed or QR user name filled in, is
                        // posted as JSON, and the new token goes in the Authorization header.
                        var request1 = new RestRequest("api/user/username", Method.POST);
                        request1.AddParameter("Authorization", "Bearer " + responseData.access_token, ParameterType.HttpHeader);
                        request1.AddJsonBody(responseData);

                        IRestResponse response1 = client.Execute(request1);

                        responseContent = response1.Content;
                        if (response1.IsSuccessful)
                        {
                            // The raw user JSON is stored as userData so that LocalData.GetUser
                            // can read it back.
                            ISharedPreferences preferences1 = Application.Context.GetSharedPreferences("Variables", FileCreationMode.Private);
                            ISharedPreferencesEditor editor1 = preferences1.Edit();
                            editor1.PutString("userData", responseContent);
                            editor1.Commit();
                            user = JsonConvert.DeserializeObject<AspNetUser>(responseContent);
                            // Only isOBROVIO users get the ObrovioUserData flag that lets the next
                            // launch skip the form. Both paths open MenuActivity and finish.
                            if (user.Customer.isOBROVIO == true)
                            {
                                ISharedPreferences preferences = Application.Context.GetSharedPreferences("Variables", FileCreationMode.Private);
                                ISharedPreferencesEditor editor = preferences.Edit();
                                editor.PutString("userData", responseContent);
                                editor.PutBoolean("ObrovioUserData", true);
                                editor.Commit();
                                StartActivity(typeof(MenuActivity));
                               Finish();
                            }
                            else
                            {
                                StartActivity(typeof(MenuActivity));
                                Finish();
                            }
                        }
                    }
                }
                else
                {
                    RunOnUiThread(() => Toast.MakeText(this, "Invalid username or password", ToastLength.Long).Show());
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the network calls or from parsing are shown as a toast carrying
                // their message.
                RunOnUiThread(() => Toast.MakeText(this, ex.Message, ToastLength.Long).Show());
            }
        }

        /// <summary>
        /// Export exposes this method to Java as ScanQRLogin, so a view can call it by that name as
        /// a click handler.
        /// </summary>
        [Java.Interop.Export("ScanQRLogin")]
        public async void ScanQRLogin(View v)
        {
            try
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

                if (result != null)
                {
                    var progressDialog2 = ProgressDialog.Show(this, "", "Logging in...", true);
                    RunOnUiThread(() => progressDialog2.SetProgressStyle(ProgressDialogStyle.Spinner));
                    /////////////////MAKING A BACKGROUND THREAD/////////////////////////

                    await Task.Run(() =>
                    {
                        // The decoded text is passed to Login as the QR value, so the api/user/qr
                        // lookup runs before the token request.
                        Login(result.Text);

                    }).ContinueWith((result2) => { RunOnUiThread(() => progressDialog2.Dismiss()); });
                }
                else
                {
                    Toast.MakeText(this, "Code unreadable", ToastLength.Long).Show();
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
            }
        }
    }
}
