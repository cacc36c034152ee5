/*
 * Renders each table cell as a text element from the cell's data row, choosing its content by the
 * column header: localized flag names, an extension taken from the row's path, or the named field
 * as it stands. GetOfString splits the flag bits into two groups. One group holds the four bits
 * that name the kind of item (FolderEvent, HardLink, SymbolicLink, FileEvent). The other holds
 * every other bit. StringHeader selects the branch for every cell.
 */
using System;
using System.IO;
using LUE.Controls;
using LUE.Controls.DataTable;
using LUE.Localization;

namespace AnalyzeUI.NodeViews.Core
{
	public class SqLiteColumn : LightTableColumnBase
	{
		public string StringHeader { private get; set; }

		/// <summary>
		/// Walks the enum members in declaration order and keeps those whose bit is set in flags;
		/// bits with no member are ignored. Example: flags 0x01008001 gives the Created name for
		/// "FlagsOfString" and the FolderEvent and FileEvent names, joined by ";", for
		/// "EventTypeOfString".
		/// </summary>
		public string GetOfString(string type,long flags)
		{
			System.Collections.Generic.List<string> strings = new();
			foreach (AnalyzeUI.NodeViews.Models.FileSystemLogFlag fileSystemLogFlag in Enum.GetValues(typeof(AnalyzeUI.NodeViews.Models.FileSystemLogFlag)))
			{
				if ((flags & (long)fileSystemLogFlag) != 0)
				{
					if (type == "EventTypeOfString")
						switch (fileSystemLogFlag)
						{
							case AnalyzeUI.NodeViews.Models.FileSystemLogFlag.FolderEvent:
							case AnalyzeUI.NodeViews.Models.FileSystemLogFlag.HardLink:
							case AnalyzeUI.NodeViews.Models.FileSystemLogFlag.SymbolicLink:
							case AnalyzeUI.NodeViews.Models.FileSystemLogFlag.FileEvent:
								strings.Add(Lang.Get($"EnumString_{fileSystemLogFlag}"));
								break;
						}
					else
						switch (fileSystemLogFlag)
						{
							case AnalyzeUI.NodeViews.Models.FileSystemLogFlag.FolderEvent:
							case AnalyzeUI.NodeViews.Models.FileSystemLogFlag.HardLink:
							case AnalyzeUI.NodeViews.Models.FileSystemLogFlag.SymbolicLink:
							case AnalyzeUI.NodeViews.Models.FileSystemLogFlag.FileEvent:
								break;
							default:
								strings.Add(Lang.Get($"EnumString_{fileSystemLogFlag}"));
								break;
						}
				}
			}

			return string.Join(";", strings);
		}

		protected override System.Windows.FrameworkElement GenerateElement(System.Windows.Controls.DataGridCell cell, object dataItem)
		{
			// The row's "flags" column is read for every cell whatever its header; an empty value, or
			// an item that is not a data row, counts as no flags.
			long.TryParse($"{(dataItem as System.Data.DataRow)?["flags"]}", out var flags);
			switch (StringHeader)
			{
				case "flags":
					return new LightText { Text = GetOfString("FlagsOfString", flags) };
				case "event_id":
					return new LightText { Text = GetOfString("EventTypeOfString", flags) };
				case "Extension":
					// Lowercased extension of the row's "path" field, so "A.TXT" shows ".txt"; a
					// path without one shows empty text.
					return new LightText { Text = Path.GetExtension($"{(dataItem as System.Data.DataRow)?["path"]}")?.ToLower() };
				default:
					// Any other header shows the row field of that name.
					return new LightText { Text = $"{(dataItem as System.Data.DataRow)?[StringHeader]}" };
			}
		}
	}
}
