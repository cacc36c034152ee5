/*
 * Builds table, sidebar and toolbar view models once the node's view exists, and keeps the view's
 * map in step with the selected items. Each SelectedItemsChanged event passes the selection to the
 * map through Invoke at background dispatcher priority. Disposal unhooks the handler and disposes
 * the map.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using AnalyzeUI.Common.Controls;
using AnalyzeUI.Common.Views;

namespace AnalyzeUI.NodeViews
{
	public class NavigationView_Model : NodeContent_Model
	{
		private ToolBarView_Model toolBarViewModel;

		public ToolBarView_Model ToolBarViewModel
		{
			get => toolBarViewModel;
			set => SetValue(ref toolBarViewModel, value);
		}

		private SidebarView_Model sidebarViewModel;

		public SidebarView_Model SidebarViewModel
		{
			get => sidebarViewModel;
			set => SetValue(ref sidebarViewModel, value);
		}

		private TableView_Model tableViewModel;

		public TableView_Model TableViewModel
		{
			get => tableViewModel;
			set => SetValue(ref tableViewModel, value);
		}

		protected override async Task OnViewCreatedAsync()
		{
			// With ConfigureAwait(false), the steps below may run off the caller's context.
			await base.OnViewCreatedAsync().ConfigureAwait(false);
			TableViewModel = new TableView_Model(this);
			SidebarViewModel = new SidebarView_Model(this);
			ToolBarViewModel = new ToolBarView_Model(this);
			SelectedItemsChanged += OnSelectedItemsChanged;
			// Called once directly so the map shows the current selection without waiting for a
			// change.
			OnSelectedItemsChanged(this, null);
		}

		private void OnSelectedItemsChanged(object sender, EventArgs e)
		{
			// If the view is not a NavigationView, the event does nothing.
			if (View is NavigationView navigation)
				this.Invoke(() => { navigation.Map.OnItemsChanged(SelectedItems); }, DispatcherPriority.Background);
		}

		protected override void DisposeOverride()
		{
			base.DisposeOverride();
			SelectedItemsChanged -= OnSelectedItemsChanged;
			if (View is NavigationView navigation)
				navigation.Map.Dispose();
		}
	}
}
