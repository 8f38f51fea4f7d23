// Stand-in for the Android host's NFC reader (Mono.Android's Android.Nfc): an adapter that can be
// absent, off or on, foreground dispatch, and a MIFARE Classic card of 16 sectors of 4 blocks of 16
// bytes with key A per sector, read only from an authenticated sector. Also Android.Runtime and
// Java.Interop's Export. Only the members the app calls.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;

namespace Android.Nfc
{
	public enum NfcState { None, Off, On }

	public class NfcAdapter
	{
		public const string ActionTagDiscovered = "android.nfc.action.TAG_DISCOVERED";
		public const string ExtraTag = "android.nfc.extra.TAG";
		internal static NfcState State = NfcState.On;
		static (Activity Activity, PendingIntent Intent, IntentFilter[] Filters) dispatch;

		public static NfcAdapter GetDefaultAdapter(Context context) => State == NfcState.None ? null : new NfcAdapter();
		public bool IsEnabled => State == NfcState.On;

		public void EnableForegroundDispatch(Activity activity, PendingIntent intent, IntentFilter[] filters, string[][] techLists) =>
			dispatch = (activity, intent, filters);

		/// <summary>
		/// A card held to the reader: with the reader on, it goes to the activity that asked for
		/// foreground dispatch while that activity is in the foreground.
		/// </summary>
		internal static void Discover(Tag tag)
		{
			var (activity, pending, filters) = dispatch;
			if (State != NfcState.On || activity == null || Host.Top != activity
				|| (filters != null && !filters.Any(f => f.Action == ActionTagDiscovered)))
				return;
			var intent = new Intent(activity, pending.Intent.Target) { Action = ActionTagDiscovered, Flags = pending.Intent.Flags };
			intent.Extras[ExtraTag] = tag;
			activity.StartActivity(intent);
		}
	}

	public class Tag
	{
		internal readonly byte[][] Blocks;
		internal readonly byte[][] KeysA;

		internal Tag(byte[][] blocks, byte[][] keysA)
		{
			Blocks = blocks;
			KeysA = keysA;
		}
	}
}

namespace Android.Nfc.Tech
{
	public sealed class MifareClassic : IDisposable
	{
		readonly Tag tag;
		int authenticated = -1;
		MifareClassic(Tag tag) { this.tag = tag; }

		public static MifareClassic Get(Tag tag) => tag == null ? null : new MifareClassic(tag);
		public bool IsConnected { get; private set; }
		public int SectorCount => tag.KeysA.Length;
		public void Connect() => IsConnected = true;

		public bool AuthenticateSectorWithKeyA(int sectorIndex, byte[] key)
		{
			bool ok = IsConnected && tag.KeysA[sectorIndex].SequenceEqual(key);
			authenticated = ok ? sectorIndex : -1;
			return ok;
		}

		public byte[] ReadBlock(int blockIndex) =>
			IsConnected && blockIndex / 4 == authenticated ? (byte[])tag.Blocks[blockIndex].Clone() : throw new IOException("Transceive failed");

		public void Dispose() => IsConnected = false;
	}
}

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		static bool done;

		/// <summary>Once per process: the app's Resource.UpdateIdValues hands its ids to the libraries.</summary>
		public static void UpdateIdValues()
		{
			if (done || Host.App == null)
				return;
			done = true;
			Host.ResourceClass.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static)?.Invoke(null, null);
		}
	}
}

namespace Java.Interop
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ExportAttribute : Attribute
	{
		public ExportAttribute(string name) { Name = name; }
		public string Name { get; }
	}
}
