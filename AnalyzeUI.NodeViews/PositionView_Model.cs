/*
 * Builds table, sidebar and toolbar view models for this node once its view exists, the same way
 * as NavigationView_Model but without selection tracking. On disposal it runs the base cleanup
 * first and then closes the view's map.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using AnalyzeUI.Common.Views;
using LUE.Binder;
using LUE.Controls;
using LUE.Controls.DataTable;

namespace AnalyzeUI.NodeViews
{
	public class PositionView_Model : NodeContent_Model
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
			await base.OnViewCreatedAsync().ConfigureAwait(false);
			TableViewModel = new TableView_Model(this);
			SidebarViewModel = new SidebarView_Model(this);
			ToolBarViewModel = new ToolBarView_Model(this);
		}

		protected override void DisposeOverride()
		{
			base.DisposeOverride();
			// The map is closed only when the view is a PositionView; other views are left alone.
			if (View is PositionView position)
				position.map.Close();
		}
	}
}
