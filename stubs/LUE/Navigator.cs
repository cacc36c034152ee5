// Stand-in for the LUE framework's navigator: the context handed to a node view when it opens,
// and the region that shows one node view at a time.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace LUE.Navigator.Region
{
	public class RegionContext
	{
		private readonly Dictionary<string, object> values = new();

		public RegionContext SetValue(string key, object value)
		{
			this.values[key] = value;
			return this;
		}

		public bool TryGetValue<T>(string key, out T value)
		{
			if (this.values.TryGetValue(key, out var stored) && stored is T typed)
			{
				value = typed;
				return true;
			}
			value = default;
			return false;
		}
	}

	/// <summary>
	/// Shows one node view at a time and keeps its model, so that the node can be reused while it
	/// is open; the model of a view that is dropped is disposed.
	/// </summary>
	public class RegionManager : ContentControl
	{
		public object Model { get; private set; }

		public void Show(object model, FrameworkElement view)
		{
			if (!ReferenceEquals(this.Model, model))
				(this.Model as IDisposable)?.Dispose();
			this.Model = model;
			this.Content = view;
		}
	}
}
