/*
 * A chat resource node view and its view model, which shows chat media items in a list box and
 * previews them. When the view is created, the model builds table, sidebar and toolbar child
 * models. On the UI thread it then finds the list box, hooks selection events and sets IsNew from
 * the parser fields, and IsNew chooses both the item template and the field that media is read
 * from. Selection flows both ways: list box selection is copied into SelectedItems, and the base
 * SelectedItemChanged event scrolls the list box to that item. DisposeOverride unhooks both
 * handlers.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using AnalyzeUI.Common.Controls;
using AnalyzeUI.Common.Helpers;
using AnalyzeUI.Common.Interfaces;
using AnalyzeUI.Common.Models;
using AnalyzeUI.Common.Views;
using AnalyzeUI.Engine.Models.Data;
using AnalyzeUI.Engine.Models.Data.Sources;
using AnalyzeUI.FileTypeChecker;
using AnalyzeKit.Factory.Parser;
using LUE;
using LUE.Binder;
using LUE.IO;
using LUE.Logging;
using LUE.Localization;
using LUE.Navigator.Region;
using LUE.Services;

namespace AnalyzeUI.NodeViews
{
	/// <summary>
	/// ChatResourceView.xaml 的交互逻辑
	/// </summary>
	public partial class ChatResourceView : System.Windows.Controls.UserControl
	{
		public ChatResourceView()
		{
			InitializeComponent();
		}
	}
	
	public class ChatResourceView_Model : AnalyzeUI.Common.Views.NodeContent_Model
	{
		/// <summary>
		/// Supplied through the constructor and used only by PreviewMediaAsync.
		/// </summary>
		private readonly AnalyzeUI.Common.Interfaces.IPreviewService previewService;
	    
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
		
	    private AnalyzeUI.Common.Views.ToolBarView_Model toolBarViewModel;
	    private AnalyzeUI.Common.Views.SidebarView_Model sidebarViewModel;
	    private AnalyzeUI.Common.Views.TableView_Model tableViewModel;
	    /// <summary>
	    /// Taken from the view's AutoSplitter.Graphical, so it stays null when there is no view or
	    /// that control is not a LightListBox; every use checks for null.
	    /// </summary>
	    private LUE.Controls.LightListBox? lightListBox;
		
	    public LUE.Binder.AsyncCommand<AnalyzeUI.Engine.Models.Data.Sources.Data> PreviewCommand => this.GetAsyncCommand(async (data) => await this.PreviewMediaAsync(data));
		
	    /// <summary>
	    /// True when any parser field key contains "Value.FileNode"; it is set in
	    /// OnViewCreatedAsync and read by Data2PreviewData and the template choice.
	    /// </summary>
	    public bool IsNew
		{
			get => this.GetValue<bool>();
			set => this.SetValue(value);
		}
		
	    private AnalyzeUI.Common.Models.PreviewData? Data2PreviewData(AnalyzeUI.Engine.Models.Data.Sources.Data data)
		{
		    // Matches the key exactly ("Value.FileNode" when IsNew, otherwise "MediaFielNode"),
		    // and returns null when that field is absent or its value is neither a FileSystemNode
		    // nor a NetworkNode.
		    var tField = this.Node.Parser.Fields.FirstOrDefault(a => a.Key.Equals(this.IsNew ? "Value.FileNode" : "MediaFielNode"));
		    if (tField == null) return null;
		    var tMedia = data.Obj.GetPropertyValue(tField.Key);
		    // The category comes from the field's Type: "Image" gives Image, "Video" gives Video,
		    // and any other value stays Unknown.
		    FileCategory tFileCategory = FileCategory.Unknown;
		    if (tField.Type == "Image") tFileCategory = FileCategory.Image;
		    else if (tField.Type == "Video") tFileCategory = FileCategory.Video;
			if (tMedia is AnalyzeUI.Engine.Models.Data.FileSystem.FileSystemNode tFileSystemNode)
			{
				// Local file nodes are previewed from LocalPath, while network nodes use
				// AbsolutePath.
				return new PreviewData(tFileSystemNode.PackagePath, tFileSystemNode.LocalPath, tFileCategory);
			}

			if (tMedia is AnalyzeUI.Engine.Models.Data.FileSystem.NetworkNode tNetworkNode)
			{
				return new PreviewData(tNetworkNode.PackagePath, tNetworkNode.AbsolutePath, tFileCategory);
			}
		    
		    return null;
		}
		
		
		private async System.Threading.Tasks.Task PreviewMediaAsync(AnalyzeUI.Engine.Models.Data.Sources.Data data)
		{
			try
			{
				if (data == null || this.Items == null) return;
				// Passes the item count, the clicked item's index and a callback, so the preview
				// service converts items to PreviewData by index only when it needs them. Any
				// exception is logged and swallowed.
				await this.previewService.PreviewFileAsync(this.Items.Count, this.Items.IndexOf(data), (index) =>
				{
					return Data2PreviewData(this.Items[index]);
				}).ConfigureAwait(false);
			}
			catch (Exception e)
			{
				LUE.Logging.Log.Error("ChatResourceView_Model.PreviewMedia Error", e);
			}
		}
		
		public ChatResourceView_Model(AnalyzeUI.Common.Interfaces.IPreviewService previewService)
		{
			this.previewService = previewService;
		}
		
		// 视图首次创建，关联创建时执行
		protected override async Task OnViewCreatedAsync()
		{
			await base.OnViewCreatedAsync().ConfigureAwait(false);
			this.TableViewModel = new AnalyzeUI.Common.Views.TableView_Model(this);
			this.SidebarViewModel = new AnalyzeUI.Common.Views.SidebarView_Model(this);
			this.ToolBarViewModel = new AnalyzeUI.Common.Views.ToolBarView_Model(this);

			// 创建视图
			await base.InvokeAsync(() =>
			{
				// 数据内容
				if (this.View != null)
				{
					this.lightListBox = ((ChatResourceView)this.View).AutoSplitter.Graphical as LUE.Controls.LightListBox;
				}
				if (this.lightListBox != null)
				{
					// Both handlers are attached only when the list box was found; the matching
					// removal in DisposeOverride does no harm when nothing was added.
					this.lightListBox.SelectionChanged += this.ListBox_SelectionChanged;
					base.SelectedItemChanged += this.OnSelectedItemChanged;
				}
				// IsNew is computed here, before any preview can run. Example: a field key
				// "Value.FileNode" selects ItemTemplate1 and the "Value.FileNode" media field.
				IsNew = Node.Parser.Fields.Any(a => a.Key.Contains("Value.FileNode"));
				// FindResource throws when the key is not found, and a resource that is not a
				// DataTemplate leaves the current template unchanged.
				var template = this.View.FindResource(this.IsNew ? "ItemTemplate1" : "ItemTemplate2") as DataTemplate;
				if (template != null)
				{
					if (lightListBox != null)
					{
						lightListBox.ItemTemplate = template;
					}
				}
			}, System.Windows.Threading.DispatcherPriority.Background).ConfigureAwait(false);

			// The list scrolls only when the item is already selected and OpenContext carries a
			// positive "jumpDataId". It is queued at Background priority after the template is
			// set.
			if (this.SelectedItem != null && this.OpenContext.TryGetValue("jumpDataId", out int dataId) && dataId > 0)
			{
				// 滚动到指定位置
				await base.InvokeAsync(() =>
				{
					this.lightListBox?.ScrollIntoView(this.SelectedItem);
				}, System.Windows.Threading.DispatcherPriority.Background).ConfigureAwait(false);
			}
		}
	    
		private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (this.lightListBox == null) return;
			// Rebuilds SelectedItems from the list box's current selection, skips entries that are
			// not Data, and then raises OnSelectedItemsChanged.
			this.SelectedItems.Clear();
			foreach (var selectedItem in this.lightListBox.SelectedItems)
			{
				if (selectedItem is AnalyzeUI.Engine.Models.Data.Sources.Data tData)
				{
					this.SelectedItems.Add(tData);
				}
			}

			this.OnSelectedItemsChanged();
		}
	    
	    
	    private void OnSelectedItemChanged(object sender, AnalyzeUI.Engine.Models.Data.Sources.Data data)
		{
			// A null item is ignored. Scrolling is queued at Background priority so it runs on the
			// UI thread.
			if (data != null) base.Invoke(() =>
			{
				this.lightListBox?.ScrollIntoView(data);

			}, System.Windows.Threading.DispatcherPriority.Background);
		}

		/// <summary>
		/// Detaches SelectedItemChanged and the list box SelectionChanged handler.
		/// </summary>
		protected override void DisposeOverride()
		{
			base.DisposeOverride();
			base.SelectedItemChanged -= this.OnSelectedItemChanged;
			if (this.lightListBox != null)
			{
				this.lightListBox.SelectionChanged -= this.ListBox_SelectionChanged;
			}
		}
	    
	}
}
