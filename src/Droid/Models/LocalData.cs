/*
 * Static helpers over the private Variables preferences file, the same file MainActivity reads and
 * writes directly. Values are stored as strings, and the token and userData JSON saved at login
 * are read back here for requests and for the stored user.
 */
using Android.Content;
using Newtonsoft.Json;

namespace ClockInOut.Droid.Models
{
    public class LocalData
    {
        /// <summary>
        /// Commits synchronously and returns true without checking the commit result.
        /// </summary>
        public static bool AddData(string name, string value)
        {
            Android.Content.ISharedPreferences preferences = Android.App.Application.Context.GetSharedPreferences("Variables", FileCreationMode.Private);
            Android.Content.ISharedPreferencesEditor editor = preferences.Edit();
            editor.PutString(name, value);
            editor.Commit();

            return true;
        }

        /// <summary>
        /// Returns null when the key has never been written.
        /// </summary>
        public static string GetData(string name)
        {
            Android.Content.ISharedPreferences preferences = Android.App.Application.Context.GetSharedPreferences("Variables", FileCreationMode.Private);
            string data = preferences.GetString(name, null);

            return data;
        }

        public static string GetToken()
        {
            Android.Content.ISharedPreferences preferences = Android.App.Application.Context.GetSharedPreferences("Variables", FileCreationMode.Private);
            string data = preferences.GetString("token", null);

            return data;
        }
        /// <summary>
        /// Expects userData to hold the user JSON written by a successful login.
        /// </summary>
        public static AspNetUser GetUser()
        {
            Android.Content.ISharedPreferences preferences = Android.App.Application.Context.GetSharedPreferences("Variables", FileCreationMode.Private);
            string data = preferences.GetString("userData", null);

            var user = JsonConvert.DeserializeObject<AspNetUser>(data);

            return user;
        }
    }
}
