/*
 * Code-behind for a navigation view that only loads its XAML layout; it holds no view model or
 * other logic.
 */
using System.Windows;
using System.Windows.Controls;
using AnalyzeUI.Common.Controls;
using AnalyzeUI.Common.Helpers;
using AnalyzeUI.Common.Views;
using AnalyzeUI.Engine.Models.Data;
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
	/// Navigation.xaml 的交互逻辑
	/// </summary>
	public partial class NavigationView : System.Windows.Controls.UserControl
	{
		public NavigationView()
		{
			InitializeComponent();
		}
	}
	
}
