// Stand-in for the phone: it launches the app's MainLauncher activity on the Android stand-in and
// turns commands into the user's touches, the camera and the NFC card, printing the screen after
// each once the app has settled.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Nfc;
using Android.Views;
using Android.Widget;
using ZXing;
using ZXing.Mobile;

namespace AndroidHost
{
	public static class Phone
	{
		const string Help = "commands: show; type <id> <text>; tap <id or text>; pick <item>; camera [code]; card <number>; nfc on|off|none; quit";

		/// <summary>Launches the app; dataDir holds the preferences (null: beside the program).</summary>
		public static string Start(string dataDir)
		{
			Host.DataDir = dataDir ?? Host.DataDir;
			lock (Host.Toasts) Host.Toasts.Clear();
			NfcAdapter.State = NfcState.On;
			MobileBarcodeScanner.Camera = null;
			Host.Launch(typeof(ClockInOut.Droid.SplashScreen).Assembly);
			return Screen();
		}

		public static string Do(string line)
		{
			string[] words = line.Trim().Split(' ', 2);
			string arg = words.Length > 1 ? words[1] : null;
			switch (words[0])
			{
				case "show":
					break;
				case "type" when arg != null:
					string[] field = arg.Split(' ', 2);
					if (Named(field[0]) is not EditText edit)
						return "no text field " + field[0];
					edit.Text = field.Length > 1 ? field[1] : "";
					break;
				case "tap" when arg != null:
					var dialog = Host.Top?.ShownDialogs().OfType<AlertDialog>().LastOrDefault();
					if (dialog != null && dialog.Buttons.Any(b => b.Text == arg))
						dialog.Press(arg);
					else if (dialog != null || !((Named(arg) ?? Views(Host.Top?.Content).OfType<Button>().FirstOrDefault(b => b.Text == arg))?.PerformClick() ?? false))
						return "nothing to tap: " + arg;
					break;
				case "pick" when arg != null:
					var spinner = Views(Host.Top?.Content).OfType<Spinner>().FirstOrDefault();
					int index = spinner == null ? -1 : Enumerable.Range(0, spinner.Adapter.Count).FirstOrDefault(i => spinner.Adapter.GetItem(i).ToString() == arg, -1);
					if (index < 0)
						return "no item " + arg;
					spinner.SetSelection(index);
					break;
				case "camera":
					MobileBarcodeScanner.Camera = arg == null ? null : new Result(arg, Encoding.UTF8.GetBytes(arg), null, BarcodeFormat.QR_CODE);
					return "camera: " + (arg ?? "nothing readable");
				case "card" when arg != null:
					NfcAdapter.Discover(Card(arg));
					break;
				case "nfc" when Enum.TryParse(arg, true, out NfcState state):
					NfcAdapter.State = state;
					return "nfc: " + state;
				default:
					return Help;
			}
			return Screen();
		}

		/// <summary>The top activity once settled: its views, open dialogs and the toasts since the last call.</summary>
		public static string Screen()
		{
			Host.Settle();
			var top = Host.Top;
			var screen = new StringBuilder("== " + top?.GetType().Name + "\n");
			Print(top?.Content, screen, "");
			foreach (var dialog in top?.ShownDialogs().OfType<AlertDialog>() ?? Enumerable.Empty<AlertDialog>())
			{
				screen.Append("[dialog] " + string.Join(" - ", new[] { dialog.Title, dialog.Message }.Where(t => !string.IsNullOrEmpty(t))) + "\n");
				Print(dialog.View, screen, "  ");
				if (dialog.Buttons.Count > 0)
					screen.Append("  buttons: " + string.Join(", ", dialog.Buttons.Select(b => b.Text)) + "\n");
			}
			lock (Host.Toasts)
			{
				foreach (var toast in Host.Toasts)
					screen.Append("toast: " + toast + "\n");
				Host.Toasts.Clear();
			}
			return screen.ToString().TrimEnd();
		}

		static void Print(View view, StringBuilder screen, string indent)
		{
			if (view == null || view.Visibility == ViewStates.Gone)
				return;
			string label = Host.ResourceName("Id", view.Id) ?? view.GetType().Name;
			switch (view)
			{
				case TextView text:
					screen.Append(indent + label + ": " + text.Text + "\n");
					break;
				case Spinner spinner:
					var items = Enumerable.Range(0, spinner.Adapter.Count)
						.Select(i => ((TextView)((ArrayAdapter)spinner.Adapter).GetDropDownView(i, null)).Text);
					screen.Append(indent + label + ": " + spinner.SelectedItem + " (" + string.Join(" / ", items) + ")\n");
					break;
				case ListView list when list.Adapter != null:
					for (int i = 0; i < list.Adapter.Count; i++)
						screen.Append(indent + "row: " + string.Join(" | ", Views(list.Adapter.GetView(i, null, null)).OfType<TextView>().Select(t => t.Text)) + "\n");
					break;
				case ViewGroup group:
					bool named = view.Id != -1;
					if (named)
						screen.Append(indent + label + ":\n");
					foreach (var child in group.Children)
						Print(child, screen, named ? indent + "  " : indent);
					break;
			}
		}

		static IEnumerable<View> Views(View view) =>
			view == null ? Enumerable.Empty<View>() : new[] { view }.Concat((view as ViewGroup)?.Children.SelectMany(Views) ?? Enumerable.Empty<View>());

		static View Named(string id) => Views(Host.Top?.Content).FirstOrDefault(v => Host.ResourceName("Id", v.Id) == id);

		/// <summary>A MIFARE Classic 1K card: the operator number in block 4, key A 00..00 on sector 1, FF..FF elsewhere.</summary>
		static Tag Card(string number)
		{
			// A real MIFARE Classic card keeps each sector's keys in that sector's last block.
			// Here all 64 blocks start zero-filled and the keys are held apart in the Tag.
			var blocks = Enumerable.Range(0, 64).Select(_ => new byte[16]).ToArray();
			Encoding.ASCII.GetBytes(number).CopyTo(blocks[4], 0);
			var keys = Enumerable.Range(0, 16).Select(s => s == 1 ? new byte[6] : Enumerable.Repeat((byte)0xff, 6).ToArray()).ToArray();
			return new Tag(blocks, keys);
		}
	}
}
