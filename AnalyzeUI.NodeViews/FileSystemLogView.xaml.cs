/*
 * Shows a file-system event log that is read from a SQLite database inside the data source's
 * package. When the view is created, the model finds the DataSource in the node context and builds
 * the database path from the first record's Path property. It opens that database and, on the UI
 * thread, builds the grid columns from table "fsevent" and then binds its rows. Any missing piece
 * ends loading early. The database is released in DisposeOverride.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Mime;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using AnalyzeUI.Common.Binder;
using AnalyzeUI.Common.Controls;
using AnalyzeUI.Common.Helpers;
using AnalyzeUI.Common.Interfaces;
using AnalyzeUI.Common.Models;
using AnalyzeUI.Engine.Models.Data;
using AnalyzeUI.Engine.Models.Data.FileSystem;
using AnalyzeUI.Engine.Models.Data.Sources;
using AnalyzeUI.FileTypeChecker;
using LUE;
using LUE.Binder;
using LUE.IO;
using LUE.Logging;
using LUE.Localization;
using AnalyzeUI.Localization;
using LUE.Controls.DataTable;
using LUE.Navigator.Region;
using LUE.Services;
using System.Windows.Resources;
using AnalyzeUI.NodeViews.Core;
using Log = LUE.Logging.Log;
using Color = System.Windows.Media.Color;
using SqLiteData = AnalyzeUI.NodeViews.Core.SqLiteData;

namespace AnalyzeUI.NodeViews
{
	/// <summary>
	/// FileSystemLog.xaml 的交互逻辑
	/// </summary>
	public partial class FileSystemLogView : System.Windows.Controls.UserControl
	{
		public FileSystemLogView()
		{
			InitializeComponent();
			this.Table.LoadingRow += Table_LoadingRow;
		}
		
        private void Table_LoadingRow(object sender, DataGridRowEventArgs e)
        {
	        // GetIndex is zero-based, so the first row's header shows 1.
	        e.Row.Header = e.Row.GetIndex() + 1;
        }
	}
	
	
	public class FileSystemLogView_Model : AnalyzeUI.Common.Binder.TotalRegionModel
	{
		/// <summary>
		/// Opened in OnViewCreatedAsync and disposed in DisposeOverride; it stays null when loading
		/// stops early.
		/// </summary>
		private AnalyzeUI.NodeViews.Core.SqLiteData? sqLiteData;
		public AnalyzeUI.Engine.Models.Data.DataNode Node { get; private set; }

		public AnalyzeUI.NodeViews.Core.SqLiteList? Items
		{
			get { return this.GetValue<AnalyzeUI.NodeViews.Core.SqLiteList>(); }
			set { this.SetValue(value); }
		}

		
		public bool IsBusy
		{
			get
			{
				// Defaults to true and becomes false only after the rows are bound, so every early
				// return leaves it true.
				return this.GetValue(() => true);
			}
			set
			{
				this.SetValue(value);
			}
		}
		
		public override bool IsTarget(RegionContext context)
		{
			return context.TryGetValue("dataNode", out AnalyzeUI.Engine.Models.Data.DataNode node)
			       && this.Node == node;
		}
		
		public override void OnOpened(RegionContext context, bool isFirst)
		{
			// Without a "dataNode" entry, Node and the header values stay as they were.
			if (!context.TryGetValue("dataNode", out AnalyzeUI.Engine.Models.Data.DataNode node))
			{
				return;
			}
			this.Node = node;
			this.Header = Node.Header;
			this.Icon = node.Icon;
			this.Total = Node.Total;
			this.TotalRecovery = Node.TotalRecovery;

		}
		
		protected override async Task OnViewCreatedAsync()
		{
			await base.OnViewCreatedAsync().ConfigureAwait(false);
			if (this.Node.Context.Get<AnalyzeUI.Engine.Models.Data.Sources.DataSource>("DataSource") is not { } dataSource) return;
			// GetAll must return at least one record, because the database path comes from the
			// first one.
			if (dataSource.GetAll(true, false) is not { Count: > 0 } tAll) return;

			if (dataSource.PackagePath is not { } tPackagePath || string.IsNullOrWhiteSpace(tPackagePath)) return;
			
			var tFirst = tAll.First();
			// Path is read by reflection; a missing property or null value gives an empty string.
			// Example: Path "fs.db" gives the package path combined with "Data\fs.db".
			var tPath = tFirst.Obj.GetType().GetProperty("Path")?.GetValue(tFirst.Obj)?.ToString() ?? string.Empty;
			var tDbFile = tPackagePath.Combine("Data\\" + tPath);
			if(!tDbFile.FileExists()) return;
			
			this.sqLiteData = new SqLiteData(tDbFile);
			
			// Invoke runs synchronously on the UI thread, which the grid columns and bound items
			// require.
			MyApp.Dispatcher.Invoke(() =>
			{
				var tDataTable = ((FileSystemLogView)this.View).Table;
				// Items is cleared before the columns are replaced and is reassigned only after
				// they are rebuilt.
				this.Items = null;
				tDataTable.Columns.Clear();
				foreach (var tColumn in this.sqLiteData.GetColumns("fsevent"))
				{
					// The "type" column gets no grid column; each other column header is localized
					// with the "View_FileSystemLog_" prefix.
					if (tColumn == "type")
					{
						continue;
					}
					tDataTable.Columns.Add(new AnalyzeUI.NodeViews.Core.SqLiteColumn()
					{
						Header = Lang.Get("View_FileSystemLog_" + tColumn),
						StringHeader = tColumn,
						CanUserSort = false,
					});
				}
				
				// Extension is appended after the table's columns and does not come from the
				// table's column list.
				tDataTable.Columns.Add(new AnalyzeUI.NodeViews.Core.SqLiteColumn()
				{
					Header = Lang.Get(LangKey.View_Extension),
					StringHeader = "Extension",
					CanUserSort = false,
				});
				
				this.Items = this.sqLiteData.GetList("fsevent");
				this.IsBusy = false;
			});
		}

		protected override void DisposeOverride()
		{
			base.DisposeOverride();
			this.sqLiteData?.Dispose();
		}
	}
}
