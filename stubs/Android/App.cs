// Stand-in for the Android host (Mono.Android): the activity stack, intents, dialogs, toasts,
// SharedPreferences kept in files and the PackageManager reading the app's AndroidManifest.xml.
// Only the members the app calls; Host is the stand-in's own side, used by stubs/AndroidHost.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
	internal static class Host
	{
		internal static readonly object Gate = new object();
		internal static readonly List<Activity> Stack = new List<Activity>();
		internal static readonly List<string> Toasts = new List<string>();
		internal static string DataDir = Path.Combine(AppContext.BaseDirectory, "data");
		internal static Assembly App;
		static int version;

		internal static void Changed() => Interlocked.Increment(ref version);

		internal static Activity Top { get { lock (Gate) return Stack.LastOrDefault(); } }

		/// <summary>Starts the app's activity marked MainLauncher on an empty stack.</summary>
		internal static void Launch(Assembly app)
		{
			App = app;
			lock (Gate) Stack.Clear();
			var main = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			Application.Context.StartActivity(main);
		}

		internal static void Start(Intent intent)
		{
			Activity top, created = null;
			lock (Gate)
			{
				if (intent.Flags.HasFlag(ActivityFlags.ClearTask))
					Stack.Clear();
				top = Stack.LastOrDefault();
				if (!intent.Flags.HasFlag(ActivityFlags.SingleTop) || top?.GetType() != intent.Target)
				{
					created = (Activity)Activator.CreateInstance(intent.Target);
					created.Intent = intent;
					Stack.Add(created);
				}
			}
			Changed();
			if (created != null)
				created.Create();
			else
				top.NewIntent(intent);
		}

		internal static void Finish(Activity activity)
		{
			lock (Gate) Stack.Remove(activity);
			Changed();
		}

		/// <summary>
		/// Waits until the top activity shows no ProgressDialog and nothing has changed for a short
		/// while; gives up after maxMs so that a hang ends.
		/// </summary>
		internal static void Settle(int quietMs = 200, int maxMs = 20000)
		{
			var all = Stopwatch.StartNew();
			var quiet = Stopwatch.StartNew();
			int seen = version;
			while (all.ElapsedMilliseconds < maxMs)
			{
				Thread.Sleep(20);
				if (seen != version)
				{
					seen = version;
					quiet.Restart();
				}
				else if (quiet.ElapsedMilliseconds >= quietMs && !(Top?.ShownDialogs().Any(d => d is ProgressDialog) ?? false))
					return;
			}
		}

		/// <summary>The name of a field of the app's Resource class (kind: Layout, Id, Drawable).</summary>
		internal static string ResourceName(string kind, int id) =>
			Kind(kind).GetFields().FirstOrDefault(f => f.IsLiteral && (int)f.GetValue(null) == id)?.Name;

		internal static int ResourceId(string kind, string name) => (int)Kind(kind).GetField(name).GetValue(null);

		/// <summary>The app's R: the top-level class named Resource.</summary>
		internal static Type ResourceClass => App.GetTypes().Single(t => t.Name == "Resource" && t.DeclaringType == null);

		static Type Kind(string kind) => ResourceClass.GetNestedType(kind);

		/// <summary>The file of a layout or drawable id; fails as on a phone when there is none.</summary>
		internal static string ResourceFile(string kind, int id)
		{
			string name = ResourceName(kind, id);
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", kind.ToLowerInvariant());
			string file = name == null || !Directory.Exists(dir) ? null : Directory.GetFiles(dir, name + ".*").FirstOrDefault();
			return file ?? throw new InvalidOperationException($"Resources$NotFoundException: {kind} ID #0x{id:x}");
		}

		internal static XDocument Manifest => XDocument.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml"));
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
		public string Theme { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
	}

	public class Application : Context
	{
		static readonly Application instance = new Application();
		public static Context Context => instance;
	}

	public class Activity : Context
	{
		readonly List<Dialog> dialogs = new List<Dialog>();
		internal View Content;
		public Intent Intent { get; set; }
		public Application Application => (Application)Application.Context;
		public LayoutInflater LayoutInflater => LayoutInflater.From(this);

		/// <summary>
		/// These two are the only lifecycle calls made here, and savedInstanceState is always null.
		/// Android also calls OnStart, OnResume, OnPause, OnStop and OnDestroy, which are never run
		/// here.
		/// </summary>
		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnNewIntent(Intent intent) { }
		internal void Create() => OnCreate(null);
		internal void NewIntent(Intent intent) => OnNewIntent(intent);

		public bool RequestWindowFeature(WindowFeatures featureId) =>
			Content == null ? true : throw new InvalidOperationException("requestFeature() must be called before adding content");

		public void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));

		public void SetContentView(View view)
		{
			Content = view;
			Host.Changed();
		}

		public T FindViewById<T>(int id) where T : View => Content?.FindViewById<T>(id);
		/// <summary>
		/// The action runs at once on the calling thread. Android runs it at once only on the UI
		/// thread and otherwise posts it to that thread.
		/// </summary>
		public void RunOnUiThread(Action action) => action();
		/// <summary>
		/// requestCode is dropped and no result ever comes back; on Android the finished activity's
		/// result reaches OnActivityResult.
		/// </summary>
		public void StartActivityForResult(Intent intent, int requestCode) => StartActivity(intent);
		public void Finish() => Host.Finish(this);

		internal void Shown(Dialog dialog, bool showing)
		{
			lock (dialogs)
			{
				dialogs.Remove(dialog);
				if (showing)
					dialogs.Add(dialog);
			}
			Host.Changed();
		}

		internal Dialog[] ShownDialogs() { lock (dialogs) return dialogs.ToArray(); }
	}

	public class Dialog
	{
		readonly Context context;
		public Dialog(Context context) { this.context = context; }
		/// <summary>
		/// A dialog whose context is not an Activity is silently not shown here, whereas Android
		/// throws a BadTokenException for it.
		/// </summary>
		public void Show() => (context as Activity)?.Shown(this, true);
		public void Dismiss() => (context as Activity)?.Shown(this, false);
	}

	public class DialogClickEventArgs : EventArgs
	{
		/// <summary>
		/// which is discarded, so handlers cannot read which button was pressed, unlike
		/// Mono.Android, which exposes it as Which.
		/// </summary>
		public DialogClickEventArgs(int which) { }
	}

	public class AlertDialog : Dialog
	{
		internal string Title, Message;
		internal View View;
		internal readonly List<(string Text, int Which, EventHandler<DialogClickEventArgs> Handler)> Buttons = new();

		public AlertDialog(Context context) : base(context) { }
		public void SetTitle(string title) { Title = title; Host.Changed(); }
		public void SetMessage(string message) { Message = message; Host.Changed(); }

		/// <summary>A button press: the dialog closes, then its handler runs.</summary>
		internal void Press(string text)
		{
			var button = Buttons.First(b => b.Text == text);
			Dismiss();
			button.Handler?.Invoke(this, new DialogClickEventArgs(button.Which));
		}

		public class Builder
		{
			readonly AlertDialog dialog;
			public Builder(Context context) { dialog = new AlertDialog(context); }
			public Builder SetView(View view) { dialog.View = view; return this; }
			public Builder SetTitle(string title) { dialog.Title = title; return this; }
			public Builder SetMessage(string message) { dialog.Message = message; return this; }
			/// <summary>
			/// Ignored here: dialogs can only be closed through their buttons.
			/// </summary>
			public Builder SetCancelable(bool cancelable) => this;
			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -1, handler);
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -2, handler);
			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -3, handler);
			public AlertDialog Create() => dialog;

			public AlertDialog Show()
			{
				dialog.Show();
				return dialog;
			}

			Builder Button(string text, int which, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.Buttons.Add((text, which, handler));
				return this;
			}
		}
	}

	public enum ProgressDialogStyle { Spinner, Horizontal }

	public class ProgressDialog : AlertDialog
	{
		public ProgressDialog(Context context) : base(context) { }

		public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
		{
			var dialog = new ProgressDialog(context);
			dialog.SetTitle(title);
			dialog.SetMessage(message);
			dialog.Show();
			return dialog;
		}

		/// <summary>
		/// Does nothing; the style is never applied.
		/// </summary>
		public void SetProgressStyle(ProgressDialogStyle style) { }
	}

	[Flags]
	public enum PendingIntentFlags { }

	public class PendingIntent
	{
		internal Intent Intent;
		public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
			new PendingIntent { Intent = intent };
	}
}

namespace Android.OS
{
	public class Bundle { }
}

namespace Android.Content
{
	using Android.App;

	public abstract class Context
	{
		public PackageManager PackageManager => new PackageManager();
		public string PackageName => Host.Manifest.Root.Attribute("package").Value;
		public Context ApplicationContext => Application.Context;
		public void StartActivity(Type type) => StartActivity(new Intent(this, type));
		public void StartActivity(Intent intent) => Host.Start(intent);

		/// <summary>
		/// mode is ignored, and each call returns a new object over the JSON file, where Android
		/// keeps one shared instance per name.
		/// </summary>
		public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) =>
			new SharedPreferences(Path.Combine(Host.DataDir, name + ".json"));
	}

	[Flags]
	public enum ActivityFlags { ClearTask = 0x8000, NewTask = 0x10000000, SingleTop = 0x20000000 }

	public enum FileCreationMode { Private }

	public class Intent
	{
		internal readonly Type Target;
		internal readonly Dictionary<string, object> Extras = new Dictionary<string, object>();
		public Intent(Context packageContext, Type type) { Target = type; }
		public string Action { get; set; }
		public ActivityFlags Flags { get; set; }

		public Intent AddFlags(ActivityFlags flags)
		{
			Flags |= flags;
			return this;
		}

		public Intent PutExtra(string name, string value)
		{
			Extras[name] = value;
			return this;
		}

		public string GetStringExtra(string name) => Extras.GetValueOrDefault(name) as string;
		public object GetParcelableExtra(string name) => Extras.GetValueOrDefault(name);
	}

	public class IntentFilter
	{
		internal readonly string Action;
		public IntentFilter(string action) { Action = action; }
	}

	public interface ISharedPreferences
	{
		bool GetBoolean(string key, bool defValue);
		string GetString(string key, string defValue);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		ISharedPreferencesEditor PutString(string key, string value);
		ISharedPreferencesEditor Remove(string key);
		bool Commit();
	}

	/// <summary>One JSON file of strings per preferences name, so values outlive the process.</summary>
	class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
	{
		readonly string file;
		readonly List<(string Key, string Value)> edits = new List<(string, string)>();
		public SharedPreferences(string file) { this.file = file; }

		Dictionary<string, string> Read() =>
			File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

		public bool GetBoolean(string key, bool defValue) => Read().TryGetValue(key, out var value) ? bool.Parse(value) : defValue;
		public string GetString(string key, string defValue) => Read().GetValueOrDefault(key, defValue);
		public ISharedPreferencesEditor Edit() => new SharedPreferences(file);
		public ISharedPreferencesEditor PutBoolean(string key, bool value) => PutString(key, value.ToString());
		public ISharedPreferencesEditor Remove(string key) => PutString(key, null);

		public ISharedPreferencesEditor PutString(string key, string value)
		{
			edits.Add((key, value));
			return this;
		}

		public bool Commit()
		{
			lock (Host.Gate)
			{
				var values = Read();
				foreach (var (key, value) in edits)
				{
					if (value == null)
						values.Remove(key);
					else
						values[key] = value;
				}
				Directory.CreateDirectory(Path.GetDirectoryName(file));
				File.WriteAllText(file, JsonSerializer.Serialize(values));
			}
			return true;
		}
	}
}

namespace Android.Content.PM
{
	using Android.App;

	public enum ScreenOrientation { Portrait = 1 }

	[Flags]
	public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

	[Flags]
	public enum PackageInfoFlags { }

	public class PackageInfo
	{
		public string VersionName { get; internal set; }
	}

	public class PackageManager
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			var manifest = Host.Manifest.Root;
			if ((string)manifest.Attribute("package") != packageName)
				throw new InvalidOperationException("PackageManager$NameNotFoundException: " + packageName);
			return new PackageInfo { VersionName = (string)manifest.Attribute(android + "versionName") };
		}
	}
}
