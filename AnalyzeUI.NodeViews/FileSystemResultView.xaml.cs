/*
 * Lists file-system search results for a data node and opens the matching file-system node at a
 * result's folder. On the first OnOpened only, the model copies the node's "data" list into
 * DataItems and its "keyWord" into HighlightText. GotoFileSystemAsyncCommand finds the file-system
 * node whose "fsIndex" equals the result's FsIndex and asks the view service to open it with a
 * "navigation" folder path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using AnalyzeUI.Common.Binder;
using AnalyzeUI.Common.Helpers;
using AnalyzeUI.Common.Interfaces;
using AnalyzeUI.Engine.Models.Data;
using AnalyzeKit.Factory.Search;
using LUE;
using LUE.Localization;
using LUE.Binder;
using LUE.IO;
using LUE.Logging;
using LUE.Navigator.Region;
using LUE.Services;

namespace AnalyzeUI.NodeViews
{
	/// <summary>
	/// FileSystemResult.xaml 的交互逻辑
	/// </summary>
	public partial class FileSystemResultView : System.Windows.Controls.UserControl
	{
		public FileSystemResultView()
		{
			InitializeComponent();
		}
	}
	
	public class FileSystemResultView_Model : AnalyzeUI.Common.Binder.TotalRegionModel
	{
		private DataNode dataNode;
		public string HighlightText
		{
			get => this.GetValue<string>();
			set => this.SetValue<string>(value);
		}

		public ObservableCollection<SearchFileSystemNode> DataItems
		{
			// Lazily creates an empty collection, so bindings see an empty list until results are
			// loaded.
			get => this.GetValue<ObservableCollection<SearchFileSystemNode>>(() => new ObservableCollection<SearchFileSystemNode>());
			set => this.SetValue(value);
		}

		public override bool IsTarget(RegionContext context)
		{
			return context.TryGetValue("dataNode", out DataNode node)
			       && this.dataNode == node;
		}
		
		public override void OnOpened(RegionContext context, bool isFirst)
		{
			// Later opens keep the results and node from the first open.
			if (!isFirst)
			{
				return;
			}
			context.TryGetValue("dataNode", out this.dataNode);
			
			if (this.dataNode== null)
			{
				return;
			}

			// When "data" is missing or is not a List of SearchFileSystemNode, DataItems stays
			// empty.
			if (this.dataNode.Context.Get<List<SearchFileSystemNode>>("data") is {} tSearchInfos)
			{
				this.DataItems = new ObservableCollection<SearchFileSystemNode>(tSearchInfos);
			}
			this.HighlightText = this.dataNode.Context.Get("keyWord", () => string.Empty);
			this.Icon = this.dataNode.Icon;
			this.Header = this.dataNode.Header;
			this.Total = this.dataNode.Total;
			this.TotalRecovery = this.dataNode.TotalRecovery;
		}
		
	    public LUE.Binder.AsyncCommand<SearchFileSystemNode> GotoFileSystemAsyncCommand => this.GetAsyncCommand(async (SearchFileSystemNode data) =>
	    {
		    try
		    {
			    // Returns quietly when there is no engine context, no result or no view service.
			    // When no node matches, nothing opens.
			    if (this.dataNode?.EngineContext == null || data == null || this.viewService.Value == null) return;
			    var tNode = this.dataNode.EngineContext.DataContext.FindFilesystemNode().Nodes.FirstOrDefault(x => x.Context.Get<int>("fsIndex") == data.FsIndex);
			    if (tNode != null)
			    {
				    // Backslashes become forward slashes; for example, a folder "Data\logs" is
				    // passed as "Data/logs".
				    var tFolderPath = data.AbsolutePath.GetFolder().Replace("\\", "/");
				    await this.viewService.Value.OpenNodeAsync(this.dataNode.EngineContext.RegionManager, tNode,
					    new RegionContext().SetValue("navigation", tFolderPath)).ConfigureAwait(false);
			    }
			    
		    }
		    catch (Exception e)
		    {
			    LUE.Logging.Log.Error("FileSystemResultView_Model.GotoFileSystemAsyncCommand Error", e);
		    }
	    });
	    
        /// <summary>
        /// Resolved on first use; its Value can be null, which the command checks.
        /// </summary>
        readonly System.Lazy<IAnalyzeViewService?> viewService = LUE.Services.Service.GetServiceLazy<IAnalyzeViewService>();
	}
}
