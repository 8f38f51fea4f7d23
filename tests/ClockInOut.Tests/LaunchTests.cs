/*
 * Checks the screens shown before any login, with no service started. Tests in the assembly run
 * one at a time because they share the static Phone and the process-wide CLOCKING_API_URL.
 */
using System.IO;
using AndroidHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClockInOut.Tests
{
	public class LaunchTests
	{
		[Fact]
		public void LaunchShowsTheLoginScreenWithTheManifestVersion()
		{
			string screen = Phone.Start(Directory.CreateTempSubdirectory().FullName);

			Assert.StartsWith("== MainActivity", screen);
			Assert.Contains("txtVersion: v1.0", screen);
		}

		[Fact]
		public void QrLoginWithNothingBeforeTheCameraToastsCodeUnreadable()
		{
			Phone.Start(Directory.CreateTempSubdirectory().FullName);

			string screen = Phone.Do("tap btnQR");

			Assert.Contains("toast: Code unreadable", screen);
			Assert.StartsWith("== MainActivity", screen);
		}
	}
}
