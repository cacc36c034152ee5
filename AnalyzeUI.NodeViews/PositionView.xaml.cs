/*
 * Code-behind for a user control whose layout InitializeComponent loads from XAML.
 */
using System.Windows;
using System.Windows.Controls;
using LUE.Binder;

namespace AnalyzeUI.NodeViews
{
	public partial class PositionView : UserControl
	{
		public PositionView()
		{
			InitializeComponent();
		}
	}
}
