/*
 * Runs the Status screen as anna: pick a period, identify an operator by QR or NFC card, and read
 * the rows and total the app builds from api/clocking/status. The tests also cover the service
 * going away and an NFC reader that is off or missing.
 */
using System;
using AndroidHost;
using Xunit;

namespace ClockInOut.Tests
{
	public class StatusTests : AppTest
	{
		/// <summary>
		/// Builds a cell the way the app formats it: the short date, " at ", and the short time.
		/// </summary>
		static string At(DateTime time) => time.ToShortDateString() + " at " + time.ToShortTimeString();

		/// <summary>Logged in, on the Status screen with the period picked, at the QR or NFC choice.</summary>
		string ScanChoice(string period)
		{
			LogIn("anna", "anna123");
			Phone.Do("tap btnStatus");
			Phone.Do("pick " + period);
			return Phone.Do("tap Scan");
		}

		[Fact]
		public void StatusByQrListsThePeriodsClockingsNewestFirstWithTheirTotal()
		{
			ScanChoice("Last 7 days");
			Phone.Do("camera 1001");

			string screen = Phone.Do("tap QR");

			// The expected row began today at 06:00 and closed 90 minutes later, so its worked
			// cell reads 01 h : 30 m.
			var today = DateTime.Today.AddHours(6);
			Assert.Contains($"row: {At(today)} | {At(today.AddMinutes(90))} | 01 h : 30 m\n", screen);
			// Splitting on the row marker gives one more piece than there are rows, so this
			// asserts exactly 4 rows.
			Assert.Equal(4, screen.Split("row: ").Length - 1);
			// Rows come newest first, so today's 90-minute row must appear before the 12-hour one.
			Assert.True(screen.IndexOf("| 01 h : 30 m") < screen.IndexOf("| 12 h : 00 m"));
			Assert.Contains("TextView: Worked in total: 33 h : 30 m", screen);

			Phone.Do("pick Today");
			Phone.Do("tap Scan");
			Phone.Do("camera 1002");
			screen = Phone.Do("tap QR");
			Assert.Contains("TextView: No data found.", screen);
			Assert.DoesNotContain("row: ", screen);

			Phone.Do("tap Scan");
			Phone.Do("camera");
			Assert.Contains("toast: Operator not found", Phone.Do("tap QR"));
			Assert.StartsWith("== MenuActivity", Phone.Do("tap Back"));
		}

		[Fact]
		public void StatusByNfcCardListsTheClockingsOfTheNumberOnTheCard()
		{
			ScanChoice("Last 30 days");
			Assert.Contains("TextView: Hold the operator's card", Phone.Do("tap NFC"));

			string screen = Phone.Do("card 1001");

			Assert.DoesNotContain("[dialog]", screen);
			Assert.Equal(5, screen.Split("row: ").Length - 1);
			Assert.Contains("TextView: Worked in total: 41 h : 30 m", screen);

			// With the service stopped, the request fails. The app toasts the error, shows no
			// dialog, and keeps the 5 rows already on screen.
			Dispose(); // the service goes away, so the status request throws
			Phone.Do("tap Scan");
			Phone.Do("tap NFC");
			screen = Phone.Do("card 1001");
			Assert.DoesNotContain("[dialog]", screen);
			Assert.Contains("toast: ", screen);
			Assert.Equal(5, screen.Split("row: ").Length - 1);
		}

		[Fact]
		public void StatusByNfcWithoutAReaderThatIsOnSaysSo()
		{
			ScanChoice("Today");
			Phone.Do("nfc off");
			Assert.Contains("[dialog] Warning - NFC is disabled.", Phone.Do("tap NFC"));
			Assert.StartsWith("== MenuActivity", Phone.Do("tap OK"));

			Phone.Do("tap btnStatus");
			Phone.Do("tap Scan");
			Phone.Do("nfc none");
			Assert.Contains("NFC is not supported on this device.", Phone.Do("tap NFC"));
		}
	}
}
