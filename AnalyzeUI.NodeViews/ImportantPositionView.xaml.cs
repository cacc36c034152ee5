/*
 * A node view that shows important positions with a table, a sidebar, a toolbar and a map. After
 * the base view is created, the model builds the three child models with itself as their owner. On
 * dispose it closes the view's map.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using AnalyzeUI.Common.Controls;
using AnalyzeUI.Common.Helpers;
using AnalyzeUI.Common.Binder;
using AnalyzeUI.Common.Views;
using AnalyzeUI.Engine.Models.Data;
using AnalyzeKit.Factory.Parser;
using LUE;
using LUE.IO;
using LUE.Logging;
using LUE.Localization;
using LUE.Binder;
using LUE.Navigator.Region;
using LUE.Services;

namespace AnalyzeUI.NodeViews
{
	/// <summary>
	/// ImportantPosition.xaml 的交互逻辑
	/// </summary>
	public partial class ImportantPositionView : System.Windows.Controls.UserControl
	{
		public ImportantPositionView()
		{
			InitializeComponent();
		}
	}
	
	public class ImportantPositionView_Model : AnalyzeUI.Common.Views.NodeContent_Model
	{
	    #region 绑定属性

	    /// <summary>
	    /// 工具条ViewModel
	    /// </summary>
	    public AnalyzeUI.Common.Views.ToolBarView_Model ToolBarViewModel
	    {
		    get => this.toolBarViewModel;
		    set => this.SetValue(ref this.toolBarViewModel, value);
	    }

	    /// <summary>
	    /// 侧边栏ViewModel
	    /// </summary>
	    public AnalyzeUI.Common.Views.SidebarView_Model SidebarViewModel
	    {
		    get => this.sidebarViewModel;
		    set => this.SetValue(ref this.sidebarViewModel, value);
	    }
	    
	    /// <summary>
	    /// 表格ViewModel
	    /// </summary>
	    public AnalyzeUI.Common.Views.TableView_Model TableViewModel
	    {
		    get => this.tableViewModel;
		    set => this.SetValue(ref this.tableViewModel, value);
	    }
		
	    /// <summary>
	    /// Backing fields that are assigned only in OnViewCreatedAsync, so they are null until the
	    /// view exists.
	    /// </summary>
	    private AnalyzeUI.Common.Views.ToolBarView_Model toolBarViewModel;
	    private AnalyzeUI.Common.Views.SidebarView_Model sidebarViewModel;
	    private AnalyzeUI.Common.Views.TableView_Model tableViewModel;

	    #endregion
		
		// 视图首次创建，关联创建时执行
		protected override async Task OnViewCreatedAsync()
		{
			// 基础视图
			await base.OnViewCreatedAsync().ConfigureAwait(false);
			// Each child model receives this model, which runs only after the base view creation
			// has finished.
			this.TableViewModel = new AnalyzeUI.Common.Views.TableView_Model(this);
			this.SidebarViewModel = new AnalyzeUI.Common.Views.SidebarView_Model(this);
			this.ToolBarViewModel = new AnalyzeUI.Common.Views.ToolBarView_Model(this);
		}

		protected override void DisposeOverride()
		{
			// The base dispose runs first. The map is then closed only when the view exists and is
			// an ImportantPositionView.
			base.DisposeOverride();
			(this.View as ImportantPositionView)?.map.Close();
		}
	    
	    
	}
}
