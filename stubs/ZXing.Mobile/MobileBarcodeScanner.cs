// Stand-in for ZXing.Net.Mobile's camera scanner (the camera is a device): Scan answers what the
// host has put before the camera, as a real ZXing.Net Result, when the options allow its format;
// null when nothing readable is there (the user backed out).
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZXing.Mobile
{
	public class MobileBarcodeScanner
	{
		/// <summary>What is before the camera; set by the host, null when nothing is readable.</summary>
		public static Result Camera;

		public static void Initialize(Android.App.Application app) { }
		public bool UseCustomOverlay { get; set; }
		public string TopText { get; set; }
		public string BottomText { get; set; }

		public Task<Result> Scan(MobileBarcodeScanningOptions options)
		{
			var seen = Camera;
			var formats = options.PossibleFormats;
			bool readable = seen != null && (formats == null || formats.Count == 0 || formats.Contains(seen.BarcodeFormat));
			return Task.FromResult(readable ? seen : null);
		}
	}

	public class MobileBarcodeScanningOptions
	{
		public List<BarcodeFormat> PossibleFormats { get; set; }
	}

	public class Resource
	{
		public class Id
		{
			public static int contentFrame;
		}

		public class Layout
		{
			public static int zxingscanneractivitylayout;
			public static int zxingscannerfragmentlayout;
		}
	}
}
