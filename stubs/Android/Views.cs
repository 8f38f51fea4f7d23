// Stand-in for the Android host (Mono.Android): views, widgets and the LayoutInflater that reads
// the app's own layout files (android:id through the app's Resource class, android:text, and
// android:onClick calling the activity's [Export] method). Only the members the app calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;

namespace Android.Views
{
	public enum WindowFeatures { NoTitle = 1 }

	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	[Flags]
	public enum GravityFlags { Center = 17 }

	public class View
	{
		ViewStates visibility;
		public View(Context context) { }
		public int Id { get; set; } = -1;
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		public event EventHandler Click;

		public ViewStates Visibility
		{
			get => visibility;
			set { visibility = value; Host.Changed(); }
		}

		internal bool PerformClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
			return Click != null;
		}

		public T FindViewById<T>(int id) where T : View => (T)Find(id);
		internal virtual View Find(int id) => Id == id ? this : null;
		/// <summary>
		/// Only checks that the drawable file exists and throws if it does not; no background is
		/// set.
		/// </summary>
		public void SetBackgroundResource(int resid) => Host.ResourceFile("Drawable", resid);
		/// <summary>
		/// Ignored; padding is not kept.
		/// </summary>
		public void SetPadding(int left, int top, int right, int bottom) { }
	}

	public class ViewGroup : View
	{
		internal readonly List<View> Children = new List<View>();
		public ViewGroup(Context context) : base(context) { }

		public void AddView(View child)
		{
			Children.Add(child);
			Host.Changed();
		}

		internal override View Find(int id) => base.Find(id) ?? Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);

		public class LayoutParams
		{
			public const int MatchParent = -1, WrapContent = -2;
			public LayoutParams(int width, int height) { }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height) { }
			public void SetMargins(int left, int top, int right, int bottom) { }
		}
	}

	public class LayoutInflater
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
		readonly Context context;
		LayoutInflater(Context context) { this.context = context; }

		public static LayoutInflater From(Context context) => new LayoutInflater(context);
		public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var view = Build(XDocument.Load(Host.ResourceFile("Layout", resource)).Root);
			if (attachToRoot)
				root.AddView(view);
			return view;
		}

		View Build(XElement element)
		{
			// Only these four element names can be inflated, and any other view class throws here.
			// Android's inflater builds any View class named in the layout.
			View view = element.Name.LocalName switch
			{
				"LinearLayout" => new Android.Widget.LinearLayout(context),
				"TextView" => new Android.Widget.TextView(context),
				"EditText" => new Android.Widget.EditText(context),
				"Button" => new Android.Widget.Button(context),
				_ => throw new InvalidOperationException("InflateException: Error inflating class " + element.Name.LocalName)
			};
			string id = (string)element.Attribute(android + "id");
			if (id != null)
				view.Id = Host.ResourceId("Id", id.Substring(id.IndexOf('/') + 1));
			if (view is Android.Widget.TextView text)
				text.Text = (string)element.Attribute(android + "text");
			string onClick = (string)element.Attribute(android + "onClick");
			if (onClick != null)
				view.Click += (sender, e) => context.GetType().GetMethods()
					.Single(m => m.GetCustomAttribute<Java.Interop.ExportAttribute>()?.Name == onClick)
					.Invoke(context, new object[] { view });
			foreach (var child in element.Elements())
				((ViewGroup)view).AddView(Build(child));
			return view;
		}
	}
}

namespace Android.Views.Animations
{
	/// <summary>Named by the app's usings only.</summary>
	public abstract class Animation { }
}

namespace Android.Graphics
{
	public struct Color
	{
		readonly uint argb;
		Color(uint argb) { this.argb = argb; }

		/// <summary>#RRGGBB (opaque) or #AARRGGBB.</summary>
		public static Color ParseColor(string colorString)
		{
			// Only the hex forms are accepted. Android's parseColor also takes color names such as
			// red, which fail here in Convert.ToUInt32 with a FormatException.
			uint value = Convert.ToUInt32(colorString.Substring(1), 16);
			return colorString.Length == 7 ? new Color(0xff000000 | value) : colorString.Length == 9 ? new Color(value)
				: throw new ArgumentException("Unknown color");
		}
	}
}

namespace Android.Util
{
	public enum ComplexUnitType { Px, Dip, Sp }
}

namespace Android.Widget
{
	using Android.Views;

	public enum Orientation { Horizontal, Vertical }

	public enum ToastLength { Short, Long }

	public class Toast
	{
		readonly string text;
		Toast(string text) { this.text = text; }
		/// <summary>
		/// duration is ignored; the text is only recorded once Show is called.
		/// </summary>
		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

		public void Show()
		{
			lock (Host.Toasts) Host.Toasts.Add(text);
			Host.Changed();
		}
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context) { }
		public Orientation Orientation { get; set; }

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public GravityFlags Gravity { get; set; }
		}
	}

	public class TextView : View
	{
		string text = "";
		public TextView(Context context) : base(context) { }
		public GravityFlags Gravity { get; set; }

		public string Text
		{
			get => text;
			set { text = value ?? ""; Host.Changed(); }
		}

		/// <summary>
		/// Ignored, as is SetTextColor below; the text's look is not kept.
		/// </summary>
		public void SetTextSize(ComplexUnitType unit, float size) { }
		public void SetTextColor(Color color) { }
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context) { }
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context) { }
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context) { }
		public void SetImageResource(int resId) => Host.ResourceFile("Drawable", resId);
		/// <summary>
		/// Ignored; the flag is not stored.
		/// </summary>
		public void SetAdjustViewBounds(bool adjustViewBounds) { }
	}

	public class ProgressBar : View
	{
		public ProgressBar(Context context) : base(context) { }
		public bool Indeterminate { get; set; }
	}

	public abstract class BaseAdapter
	{
		public abstract int Count { get; }
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);
		internal virtual object GetItem(int position) => null;
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }
		internal override object GetItem(int position) => this[position];
	}

	public class ArrayAdapter : BaseAdapter
	{
		readonly Context context;
		readonly int resource;
		readonly IList objects;
		internal int DropDownResource;

		public ArrayAdapter(Context context, int resource, IList objects)
		{
			this.context = context;
			this.resource = DropDownResource = resource;
			this.objects = objects;
		}

		public void SetDropDownViewResource(int resource) => DropDownResource = resource;
		public override int Count => objects.Count;
		public override long GetItemId(int position) => position;
		internal override object GetItem(int position) => objects[position];
		public override View GetView(int position, View convertView, ViewGroup parent) => View(resource, position, convertView, parent);
		internal View GetDropDownView(int position, ViewGroup parent) => View(DropDownResource, position, null, parent);

		View View(int layout, int position, View convertView, ViewGroup parent)
		{
			var view = (TextView)(convertView ?? LayoutInflater.From(context).Inflate(layout, parent, false));
			view.Text = objects[position].ToString();
			return view;
		}
	}

	public class ListView : View
	{
		BaseAdapter adapter;
		public ListView(Context context) : base(context) { }

		public BaseAdapter Adapter
		{
			get => adapter;
			set { adapter = value; Host.Changed(); }
		}
	}

	public class Spinner : View
	{
		BaseAdapter adapter;
		int position = -1;
		public Spinner(Context context) : base(context) { }

		public BaseAdapter Adapter
		{
			get => adapter;
			set { adapter = value; position = value.Count > 0 ? 0 : -1; Host.Changed(); }
		}

		public object SelectedItem => position < 0 ? null : adapter.GetItem(position);

		internal void SetSelection(int position)
		{
			this.position = position;
			Host.Changed();
		}
	}
}
