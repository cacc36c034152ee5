// Stand-in for the LUE framework's controls and binding helper: plain WPF controls under LUE's names.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace LUE.Controls
{
	public class LightText : TextBlock
	{
	}

	public class LightListBox : ListBox
	{
	}
}

namespace LUE.Controls.DataTable
{
	/// <summary>
	/// A grid column whose cell element comes from the subclass; editing shows the same element.
	/// </summary>
	public abstract class LightTableColumnBase : DataGridColumn
	{
		protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
		{
			return this.GenerateElement(cell, dataItem);
		}
	}
}

namespace LUE.Extensions
{
	public static class DependencyObjectExtensions
	{
		public static void Bind(this DependencyObject target, DependencyProperty property, BindingBase binding)
		{
			BindingOperations.SetBinding(target, property, binding);
		}
	}
}
