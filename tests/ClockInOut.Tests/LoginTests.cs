/*
 * Covers typed and card logins and what the next Phone.Start shows. Each test runs against a fresh
 * service and an empty data folder from AppTest.
 */
using Android.App;
using Android.Content;
using AndroidHost;
using ClockInOut.Droid.Models;
using Xunit;

namespace ClockInOut.Tests
{
	public class LoginTests : AppTest
	{
		[Fact]
		public void TypedLoginOpensTheMenuAndStoresTokenAndUser()
		{
			// A wrong password makes /token answer 400 invalid_grant, which the app shows as this
			// toast while staying on the login screen.
			string wrong = LogIn("ben", "nope");
			Assert.StartsWith("== MainActivity", wrong);
			Assert.Contains("toast: Invalid username or password", wrong);

			string screen = LogIn("ben", "ben123");

			Assert.StartsWith("== MenuActivity", screen);
			Assert.NotNull(LocalData.GetToken());
			Assert.Equal("ben", LocalData.GetUser().UserName);
		}

		[Fact]
		public void IdCardQrLoginOpensTheMenu()
		{
			Phone.Start(Data);
			// api/user/qr looks up the card code and returns its passwordHash, which /token
			// accepts in place of the plain password.
			Phone.Do("camera ID-BEN-4410");

			Assert.StartsWith("== MenuActivity", Phone.Do("tap btnQR"));
		}

		[Fact]
		public void NextStartGoesToTheMenuForTheObrovioUserOnly()
		{
			LogIn("anna", "anna123");
			Assert.StartsWith("== MenuActivity", Phone.Start(Data));

			// 1.revoked matches no user's signed token, so the next start falls back to login.
			// GetBoolean defaults to true, so the check below passes only if the app stored false.
			LocalData.AddData("token", "1.revoked");
			Assert.StartsWith("== MainActivity", Phone.Start(Data));
			Assert.False(Application.Context.GetSharedPreferences("Variables", FileCreationMode.Private).GetBoolean("ObrovioUserData", true));

			LogIn("ben", "ben123");
			Assert.StartsWith("== MainActivity", Phone.Start(Data));
		}

		[Fact]
		public void LogoutShowsTheLoginScreenNowAndOnTheNextStart()
		{
			LogIn("anna", "anna123");

			Assert.StartsWith("== MainActivity", Phone.Do("tap btnLogout"));
			Assert.StartsWith("== MainActivity", Phone.Start(Data));
		}
	}
}
