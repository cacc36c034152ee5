/*
 * Holds one file-system event record as a bindable model and derives display text from it. This
 * text is a localized file or folder label from Type, a lowercased extension from Path, and two
 * lists of localized names split from the Flags bit mask. FileSystemLogFlag names the bits.
 * GetOfString groups them the same way as SqLiteColumn.GetOfString.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Documents;
using AnalyzeUI.Localization;
using LUE.Binder;
using LUE.Localization;

namespace AnalyzeUI.NodeViews.Models
{
	/// <summary>
	///     FileSystemModel
	/// </summary>
	public class FileSystemModel : Model
	{
		/// <summary>
		/// Unlike the other properties, EventId and Source are not kept through GetValue and
		/// SetValue.
		/// </summary>
		public long EventId { get; set; }

		public string Path
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public long Flags
		{
			get => GetValue<long>();
			set => SetValue(value);
		}

		public long NodeId
		{
			get => GetValue<long>();
			set => SetValue(value);
		}

		public long Type
		{
			get => GetValue<long>();
			set => SetValue(value);
		}

		public string Source { get; set; }

		/// <summary>
		/// Type 1 is a file and 2 a folder; any other value gives empty text.
		/// </summary>
		public string TypeOfString => Type switch
		{
			1 => Lang.Get(LangKey.FileSystemEvents_FileType_File),
			2 => Lang.Get(LangKey.FileSystemEvents_FileType_Folder),
			_ => string.Empty
		};

		public string Extension
		{
			get
			{
				// A null Path gives null; any exception from GetExtension gives empty text.
				try
				{
					return System.IO.Path.GetExtension(Path)?.ToLower();
				}
				catch
				{
					return string.Empty;
				}
			}
		}

		public string EventTypeOfString => GetOfString("EventTypeOfString");
		public string FlagsOfString => GetOfString("FlagsOfString");

		/// <summary>
		/// Example: Flags 0x08000001 yields the FolderEvent name for "EventTypeOfString" and the
		/// Renamed name for any other type string.
		/// </summary>
		private string GetOfString(string type)
		{
			List<string> strings = new();
			foreach (FileSystemLogFlag fileSystemLogFlag in Enum.GetValues(typeof(FileSystemLogFlag)))
			{
				if ((Flags & (long)fileSystemLogFlag) != 0)
				{
					if (type == "EventTypeOfString")
						switch (fileSystemLogFlag)
						{
							case FileSystemLogFlag.FolderEvent:
							case FileSystemLogFlag.HardLink:
							case FileSystemLogFlag.SymbolicLink:
							case FileSystemLogFlag.FileEvent:
								strings.Add(Lang.Get($"EnumString_{fileSystemLogFlag}"));
								break;
						}
					else
						switch (fileSystemLogFlag)
						{
							case FileSystemLogFlag.FolderEvent:
							case FileSystemLogFlag.HardLink:
							case FileSystemLogFlag.SymbolicLink:
							case FileSystemLogFlag.FileEvent:
								break;
							default:
								strings.Add(Lang.Get($"EnumString_{fileSystemLogFlag}"));
								break;
						}
				}
			}

			return string.Join(";", strings);
		}
	}

	/// <summary>
	/// Backed by long so FolderCreated, 0x80000000, stays positive and the long bit tests cover
	/// every member.
	/// </summary>
	public enum FileSystemLogFlag : long
	{
		FolderEvent = 0x00000001,
		Mount = 0x00000002,
		Unmount = 0x00000004,
		EndOfTransaction = 0x00000020,
		LastHardLinkRemoved = 0x00000800,
		HardLink = 0x00001000,
		SymbolicLink = 0x00004000,
		FileEvent = 0x00008000,
		PermissionChange = 0x00010000,
		ExtendedAttrModified = 0x00020000,
		ExtendedAttrRemoved = 0x00040000,
		DocumentRevisioning = 0x00100000,
		ItemCloned = 0x00400000,
		Created = 0x01000000,
		Removed = 0x02000000,
		InodeMetaMod = 0x04000000,
		Renamed = 0x08000000,
		Modified = 0x10000000,
		Exchange = 0x20000000,
		FinderInfoMod = 0x40000000,
		FolderCreated = 0x80000000,
	}
}
