// Stand-in for the application's common controls: the item table, the map renderer (it lists the
// items of its data context, each by its Obj, until it is given others) and the splitter that
// shows a node's graphical content.
using System;
using System.Collections;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using AnalyzeUI.Engine.Models.Data.Sources;

namespace AnalyzeUI.Common.Views
{
	/// <summary>
	/// Lists the owner's items; its selection becomes the owner's SelectedItem and SelectedItems.
	/// Its DataContext is a <see cref="TableView_Model"/>.
	/// </summary>
	public class TableView : DataGrid
	{
		public TableView()
		{
			this.IsReadOnly = true;
			this.SetBinding(ItemsSourceProperty, new Binding("Owner.Items"));
			this.SetBinding(SelectedItemProperty, new Binding("Owner.SelectedItem"));
		}

		protected override void OnSelectionChanged(SelectionChangedEventArgs e)
		{
			base.OnSelectionChanged(e);
			if (this.DataContext is not TableView_Model { Owner: { } owner })
				return;
			owner.SelectedItems.Clear();
			foreach (var item in this.SelectedItems.OfType<Data>())
				owner.SelectedItems.Add(item);
			owner.OnSelectedItemsChanged();
		}
	}
}

namespace AnalyzeUI.Common.Controls
{
	/// <summary>
	/// Lists the Items of its data context, each by its Obj, until <see cref="OnItemsChanged"/>
	/// hands it others; <see cref="Close"/> and <see cref="Dispose"/> clear it.
	/// </summary>
	public class MapPosition : ListBox, IDisposable
	{
		public MapPosition()
		{
			this.DisplayMemberPath = "Obj";
			this.SetBinding(ItemsSourceProperty, new Binding("Items"));
		}

		public void OnItemsChanged(IEnumerable items)
		{
			this.ItemsSource = items?.Cast<object>().ToList();
		}

		public void Close()
		{
			this.ItemsSource = null;
		}

		public void Dispose()
		{
			this.Close();
		}
	}

	public class AutoSplitter : ContentControl
	{
		public object Graphical
		{
			get => this.Content;
			set => this.Content = value;
		}
	}
}
