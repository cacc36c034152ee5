// The start: does the host's part. It loads the texts, registers the services, and opens the
// file-system log of a package's database in its window.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using AnalyzeUI.Common.Binder;
using AnalyzeUI.Common.Interfaces;
using AnalyzeUI.Common.Views;
using AnalyzeUI.Engine.Models.Data;
using AnalyzeUI.Engine.Models.Data.Sources;
using AnalyzeUI.Localization;
using AnalyzeUI.NodeViews;
using LUE.Localization;
using LUE.Navigator.Region;
using LUE.Services;

namespace AnalyzeUI.Example
{
	public static class Program
	{
		[STAThread]
		public static int Main(string[] args)
		{
			Lang.Load(LangData.Data);
			// The text column of the UI culture: Chinese, Portuguese, else English.
			Lang.Language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
			{
				"zh" => "zh",
				"pt" => "pt",
				_ => "en",
			};
			Service.Register<IPreviewService>(new PreviewService());
			Service.Register<IAnalyzeViewService>(new AnalyzeViewService());

			var app = new Application();
			var region = new RegionManager();
			var window = new Window { Title = "AnalyzeUI", Width = 1024, Height = 640, Content = region };
			if (args.Length < 2)
			{
				region.Content = new TextBlock { Text = "AnalyzeUI.Example <package folder> <database file under the package's Data folder>" };
				return app.Run(window);
			}

			// The file-system log node: a data source on the package whose one record names the database.
			var node = new DataNode
			{
				Header = Path.GetFileName(args[1]),
				ViewName = nameof(FileSystemLogView),
				EngineContext = new EngineContext { RegionManager = region, DataContext = new DataContext() },
			};
			node.Context.Set("DataSource", new DataSource(args[0], new[] { new Data { Id = 1, Obj = new { Path = args[1] } } }));
			window.Loaded += async (_, _) =>
				await Service.GetServiceLazy<IAnalyzeViewService>().Value.OpenNodeAsync(region, node, new RegionContext());
			return app.Run(window);
		}
	}

	/// <summary>
	/// The host's view service: an open model that is the context's target is opened again;
	/// otherwise the node's view and its model are made from AnalyzeUI.NodeViews and shown.
	/// </summary>
	public class AnalyzeViewService : IAnalyzeViewService
	{
		public async Task OpenNodeAsync(RegionManager regionManager, DataNode node, RegionContext context)
		{
			context.SetValue("dataNode", node);
			if (regionManager.Model is TotalRegionModel open && open.IsTarget(context))
			{
				open.OnOpened(context, false);
				return;
			}

			var viewType = typeof(FileSystemLogView).Assembly.GetType($"AnalyzeUI.NodeViews.{node.ViewName}");
			if (viewType == null)
			{
				// A node whose view is not in this project, such as a file system opened from search results.
				context.TryGetValue("navigation", out string folder);
				regionManager.Show(null, new TextBlock { Text = $"{node.Header}: {folder}" });
				return;
			}

			var constructor = viewType.Assembly.GetType(viewType.FullName + "_Model").GetConstructors().First();
			var arguments = constructor.GetParameters().Select(parameter => Service.Get(parameter.ParameterType)).ToArray();
			var model = (TotalRegionModel)constructor.Invoke(arguments);
			var view = (FrameworkElement)Activator.CreateInstance(viewType);
			model.OnOpened(context, true);
			await model.SetViewAsync(view);
			regionManager.Show(model, view);
		}
	}
}
