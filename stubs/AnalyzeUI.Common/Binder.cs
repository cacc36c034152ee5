// Stand-in for the application's common module: the base of every node view model, and the
// node content model with its item table, sidebar and toolbar models.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using AnalyzeUI.Engine.Models.Data;
using AnalyzeUI.Engine.Models.Data.Sources;
using LUE.Binder;
using LUE.Navigator.Region;

namespace AnalyzeUI.Common.Binder
{
	/// <summary>
	/// A model shown in a region: its header, icon and totals, and the view the host hands it.
	/// </summary>
	public class TotalRegionModel : Model, IDisposable
	{
		public string Header
		{
			get => this.GetValue<string>();
			set => this.SetValue(value);
		}

		public object Icon
		{
			get => this.GetValue<object>();
			set => this.SetValue(value);
		}

		public int Total
		{
			get => this.GetValue<int>();
			set => this.SetValue(value);
		}

		public int TotalRecovery
		{
			get => this.GetValue<int>();
			set => this.SetValue(value);
		}

		public FrameworkElement View { get; private set; }

		public virtual bool IsTarget(RegionContext context)
		{
			return false;
		}

		public virtual void OnOpened(RegionContext context, bool isFirst)
		{
		}

		/// <summary>
		/// The host hands over the view: it becomes this model's view, with this model as its
		/// data context, and then <see cref="OnViewCreatedAsync"/> runs.
		/// </summary>
		public Task SetViewAsync(FrameworkElement view)
		{
			this.View = view;
			view.DataContext = this;
			return this.OnViewCreatedAsync();
		}

		protected virtual Task OnViewCreatedAsync()
		{
			return Task.CompletedTask;
		}

		public void Invoke(Action action, DispatcherPriority priority)
		{
			this.View.Dispatcher.Invoke(action, priority);
		}

		public Task InvokeAsync(Action action, DispatcherPriority priority)
		{
			return this.View.Dispatcher.InvokeAsync(action, priority).Task;
		}

		protected virtual void DisposeOverride()
		{
		}

		public void Dispose()
		{
			this.DisposeOverride();
		}
	}
}

namespace AnalyzeUI.Common.Views
{
	/// <summary>
	/// A node's content: its items come from the node's "DataSource", and the selection is kept
	/// here for the views and child models.
	/// </summary>
	public class NodeContent_Model : AnalyzeUI.Common.Binder.TotalRegionModel
	{
		public DataNode Node { get; private set; }

		public RegionContext OpenContext { get; private set; }

		public IList<Data> Items
		{
			get => this.GetValue<IList<Data>>();
			set => this.SetValue(value);
		}

		public Data SelectedItem
		{
			get => this.GetValue<Data>();
			set
			{
				if (Equals(this.SelectedItem, value))
					return;
				this.SetValue(value);
				this.SelectedItemChanged?.Invoke(this, value);
			}
		}

		public ObservableCollection<Data> SelectedItems { get; } = new();

		public event EventHandler<Data> SelectedItemChanged;

		public event EventHandler SelectedItemsChanged;

		public void OnSelectedItemsChanged()
		{
			this.SelectedItemsChanged?.Invoke(this, EventArgs.Empty);
		}

		public override bool IsTarget(RegionContext context)
		{
			return context.TryGetValue("dataNode", out DataNode node) && this.Node == node;
		}

		public override void OnOpened(RegionContext context, bool isFirst)
		{
			this.OpenContext = context;
			if (!context.TryGetValue("dataNode", out DataNode node))
				return;
			this.Node = node;
			this.Header = node.Header;
			this.Icon = node.Icon;
			this.Total = node.Total;
			this.TotalRecovery = node.TotalRecovery;
		}

		protected override Task OnViewCreatedAsync()
		{
			if (this.Node?.Context.Get<DataSource>("DataSource") is { } dataSource)
				this.Items = dataSource.GetAll(true, false);
			if (this.Items != null && this.OpenContext.TryGetValue("jumpDataId", out int dataId) && dataId > 0)
				this.SelectedItem = this.Items.FirstOrDefault(item => item.Id == dataId);
			return Task.CompletedTask;
		}

		/// <summary>
		/// The command of a property whose lambda gives <c>T</c> nothing to be inferred from.
		/// </summary>
		public AsyncCommand<Data> GetAsyncCommand(Func<Data, Task> execute, [CallerMemberName] string propertyName = null)
		{
			return this.GetAsyncCommand<Data>(execute, propertyName);
		}
	}

	/// <summary>
	/// The node's item table; <see cref="TableView"/> shows it.
	/// </summary>
	public class TableView_Model
	{
		public NodeContent_Model Owner { get; }

		public TableView_Model(NodeContent_Model owner)
		{
			this.Owner = owner;
		}
	}

	public class SidebarView_Model
	{
		public SidebarView_Model(NodeContent_Model owner)
		{
		}
	}

	public class ToolBarView_Model
	{
		public ToolBarView_Model(NodeContent_Model owner)
		{
		}
	}
}
