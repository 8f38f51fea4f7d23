using System;
using AndroidHost;
using ClockInOut.Droid.Helpers;
using ClockInOut.Droid.Models;
using ClockInOut.Models;
using Newtonsoft.Json;
using Xunit;

namespace ClockInOut.Tests
{
	public class ClockingTests : AppTest
	{
		/// <summary>A call made elsewhere, through the app's own helper with the logged-in token.</summary>
		static ClockingData Call(string method, object data) =>
			JsonConvert.DeserializeObject<ClockingData>(new WebApiHelper().Post(method, data, WebApiHelper.HttpMethod.Post).Result.Content);

		[Fact]
		public void ClockInShowsTheOperatorAndOpensAClocking()
		{
			LogIn("ben", "ben123");
			Phone.Do("camera 1001");

			string screen = Phone.Do("tap btnClockIN");
			Assert.StartsWith("== ClockInActivity", screen);
			Assert.Contains("opsName_Textview: John Smith", screen);
			Assert.Contains("opsNumber_Textview: 1001", screen);
			Assert.Contains("currentDate_Textview: " + DateTime.Now.ToShortDateString(), screen);

			Assert.Contains("[dialog] Success", Phone.Do("tap Clockin"));
			Assert.StartsWith("== MenuActivity", Phone.Do("tap OK"));

			Phone.Do("tap btnClockIN");
			screen = Phone.Do("tap Clockin");
			Assert.StartsWith("== ClockInActivity", screen);
			// A second clock-in for the same operator gets 409 from the service, and the toast
			// shows the status name Conflict rather than a service message.
			Assert.Contains("toast: Conflict", screen);

			Assert.StartsWith("== MenuActivity", Phone.Do("tap Cancel"));
			Phone.Do("camera 9999");
			// 9999 matches no operator, so the service's 404 message reaches the toast before any
			// clock-in screen is expected.
			Assert.Contains("toast: Operator not found", Phone.Do("tap btnClockIN"));
		}

		[Fact]
		public void ClockOutShowsTheTimeWorkedAndClosesTheClocking()
		{
			LogIn("ben", "ben123");
			Phone.Do("camera 1002");
			Assert.Contains("toast: Mary Jones is not clocked in.", Phone.Do("tap btnClockOUT"));

			// The check-in is 135 minutes in the past. The service counts whole minutes between
			// check-in and clock-out, so the screen reads 02 h : 15 m and the closed clocking
			// stores WorkedHrs 135.
			DateTime checkIn = DateTime.Now.AddMinutes(-135);
			Call("api/clocking/in", new ClockingData { OpsNumber = "1002", ResDate = checkIn });
			string screen = Phone.Do("tap btnClockOUT");
			Assert.StartsWith("== ClockOutActivity", screen);
			Assert.Contains("checkInDate_Textview: " + checkIn.ToShortDateString(), screen);
			Assert.Contains("checkInTime_Textview: " + checkIn.ToShortTimeString(), screen);
			Assert.Contains("checkOutDate_Textview: " + DateTime.Now.ToShortDateString(), screen);
			Assert.Contains("workedHrs_Textview: 02 h : 15 m", screen);

			Assert.StartsWith("== MenuActivity", Phone.Do("tap Clockout"));
			Assert.Contains("toast: Mary Jones is not clocked in.", Phone.Do("tap btnClockOUT"));
			Assert.Contains(Call("api/clocking/status?OpsNumber=1002&dateFilter=3", null).Clockings, c => c.WorkedHrs == 135);
		}

		[Fact]
		public void ClockOutOfAClockingClosedElsewhereToastsTheServiceMessage()
		{
			LogIn("ben", "ben123");
			Phone.Do("camera 1002");
			Call("api/clocking/in", new ClockingData { OpsNumber = "1002", ResDate = DateTime.Now });
			Phone.Do("tap btnClockOUT");

			// check returns the open clocking with its ClockingID, and posting that data to out
			// closes it. The app's later Clockout then names a clocking that is no longer open and
			// gets the 400 message.
			Call("api/clocking/out", Call("api/clocking/check?OpsNumber=1002", null));
			string screen = Phone.Do("tap Clockout");

			Assert.StartsWith("== ClockOutActivity", screen);
			Assert.Contains("toast: This clocking is not open.", screen);

			// The signature part of this token matches no user's HMAC, so the middleware answers
			// 401. The app must toast that and stay on the screen without a success dialog.
			LocalData.AddData("token", "2.revoked");
			screen = Phone.Do("tap Clockout");
			Assert.StartsWith("== ClockOutActivity", screen);
			Assert.DoesNotContain("[dialog]", screen);
			Assert.Contains("toast: Unauthorized", screen);
		}
	}
}
