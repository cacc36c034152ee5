// Stand-in for the LUE framework's localization service: turns a text key into the text of the
// current language, and gives live bindings that follow a language change.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;

namespace LUE.Localization
{
	public static class Lang
	{
		/// <summary>
		/// The table's columns, in order: each row holds one text per language.
		/// </summary>
		public static readonly string[] Languages = { "zh", "en", "pt" };

		private static IDictionary<string, string[]> table = new Dictionary<string, string[]>();
		private static int column = 1;
		// A plain notifying object, so that no WPF type sits in the static state.
		private static readonly LangSource source = new();

		/// <summary>
		/// Loads a table of key → [zh, en, pt] and refreshes every live binding.
		/// </summary>
		public static void Load(IDictionary<string, string[]> data)
		{
			table = data;
			source.Refresh();
		}

		/// <summary>
		/// The current language, one of <see cref="Languages"/>; setting it refreshes every live binding.
		/// </summary>
		public static string Language
		{
			get => Languages[column];
			set
			{
				var index = Array.IndexOf(Languages, value);
				if (index < 0)
					throw new ArgumentException($"Unknown language '{value}'", nameof(value));
				column = index;
				source.Refresh();
			}
		}

		/// <summary>
		/// The current language's text for the key, formatted with the arguments when there are
		/// any; an unknown key gives the key itself.
		/// </summary>
		public static string Get(string key, params object[] args)
		{
			if (key == null || !table.TryGetValue(key, out var row))
				return key;
			return Format(row[column], args);
		}

		private static string Format(string text, object[] args)
		{
			return text != null && args is { Length: > 0 } ? string.Format(text, args) : text;
		}

		public static string Get(Enum key, params object[] args)
		{
			return Get(key?.ToString(), args);
		}

		/// <summary>
		/// A binding whose value is the key's text and follows language changes; null for a null
		/// or unknown key.
		/// </summary>
		public static Binding GetBinding(string key, params object[] args)
		{
			if (key == null || !table.ContainsKey(key))
				return null;
			return new Binding($"[{key}]")
			{
				Source = source,
				Mode = BindingMode.OneWay,
				Converter = new FormatConverter(args),
			};
		}

		public static Binding GetBinding(Enum key, params object[] args)
		{
			return GetBinding(key?.ToString(), args);
		}

		private sealed class LangSource : INotifyPropertyChanged
		{
			public event PropertyChangedEventHandler PropertyChanged;

			public string this[string key] => Get(key);

			// "Item[]" tells a binding that every indexer value has changed.
			public void Refresh() => this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
		}

		private sealed class FormatConverter : IValueConverter
		{
			private readonly object[] args;

			public FormatConverter(object[] args)
			{
				this.args = args;
			}

			public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
			{
				return Format(value as string, this.args);
			}

			public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
			{
				throw new NotSupportedException();
			}
		}
	}
}
