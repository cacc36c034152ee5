using System.Windows;
using System.Windows.Controls;
using AnalyzeUI.Common.Controls;
using AnalyzeUI.Common.Controls.Map.Models;
using AnalyzeUI.Common.Helpers;
using AnalyzeUI.Common.Models.Configs;
using AnalyzeUI.Common.Views;
using AnalyzeUI.Engine.Models.Data;
using AnalyzeKit.Factory;
using AnalyzeKit.Rule;
using LUE;
using LUE.IO;
using LUE.Logging;
using LUE.Localization;
using LUE.Binder;
using LUE.Convert;
using LUE.Controls.Map.MapParser;
using LUE.Controls.Map.MapParser.Configs;
using LUE.Controls.Map.MapParser.Provider;
using LUE.Controls.Map.Routes.Options;
using LUE.Controls.Map.TSManager;
using LUE.Controls.Map.Previews;
using LUE.Controls.Map.Clusters.Options;
using LUE.Controls.Map.Research;
using LUE.Modals;
using LUE.Navigator.Commands;
using LUE.Navigator.Region;
using LUE.Services;
using LUE.Setting;
using LUE.Themiss;
using LUE.Controls.CropPanel.Models;

namespace AnalyzeUI.NodeViews
{
	/// <summary>
	/// Navigation.xaml 的交互逻辑
	/// </summary>
	public partial class NavigationView : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Code-behind only; the view gets its content from its XAML and has no view model in this
		/// file.
		/// </summary>
		public NavigationView()
		{
			InitializeComponent();
		}
	}
	
}
