// Stand-in for the application's common services: the view and preview service contracts, the
// preview input, the property-path helper, and the media previewer as a plain window.
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using AnalyzeUI.Common.Models;
using AnalyzeUI.Engine.Models.Data;
using AnalyzeUI.FileTypeChecker;
using LUE.Navigator.Region;

namespace AnalyzeUI.Common.Interfaces
{
	public interface IAnalyzeViewService
	{
		Task OpenNodeAsync(RegionManager regionManager, DataNode node, RegionContext context);
	}

	public interface IPreviewService
	{
		Task PreviewFileAsync(int count, int index, Func<int, PreviewData> item);
	}
}

namespace AnalyzeUI.Common.Models
{
	public class PreviewData
	{
		public string PackagePath { get; }
		public string LocalPath { get; }
		public FileCategory Category { get; }

		public PreviewData(string packagePath, string localPath, FileCategory category)
		{
			this.PackagePath = packagePath;
			this.LocalPath = localPath;
			this.Category = category;
		}
	}
}

namespace AnalyzeUI.Common.Helpers
{
	public static class PropertyHelper
	{
		/// <summary>
		/// Follows a dotted property path such as "Value.FileNode"; null where a step is missing.
		/// </summary>
		public static object GetPropertyValue(this object obj, string path)
		{
			foreach (var name in path.Split('.'))
				obj = obj?.GetType().GetProperty(name)?.GetValue(obj);
			return obj;
		}
	}
}

namespace AnalyzeUI.Common.Views
{
	/// <summary>
	/// Stand-in for the application's media previewer: a window that shows one item (the image
	/// for an image, the path for any other file), with Previous and Next.
	/// </summary>
	public class PreviewService : AnalyzeUI.Common.Interfaces.IPreviewService
	{
		public Task PreviewFileAsync(int count, int index, Func<int, PreviewData> item)
		{
			return Application.Current.Dispatcher.InvokeAsync(() =>
			{
				var content = new ContentControl();
				var previous = new Button { Content = "<" };
				var next = new Button { Content = ">" };
				void Show(int at)
				{
					index = at;
					previous.IsEnabled = index > 0;
					next.IsEnabled = index < count - 1;
					var data = item(index);
					var path = data == null ? string.Empty : Path.Combine(data.PackagePath ?? string.Empty, data.LocalPath ?? string.Empty);
					content.Content = data?.Category == FileCategory.Image && File.Exists(path)
						? new Image { Source = new BitmapImage(new Uri(Path.GetFullPath(path))) }
						: new TextBlock { Text = path };
				}
				previous.Click += (_, _) => Show(index - 1);
				next.Click += (_, _) => Show(index + 1);
				var bar = new StackPanel { Orientation = Orientation.Horizontal, Children = { previous, next } };
				DockPanel.SetDock(bar, Dock.Bottom);
				Show(index);
				new Window { Width = 640, Height = 480, Content = new DockPanel { Children = { bar, content } } }.Show();
			}).Task;
		}
	}
}
