/*
 * Checks the display texts of a file-system log record in English: the name of its item type, the
 * lowercase extension of its path, and how its flag word splits into an event type and a
 * semicolon-joined list of the other flags.
 */
using AnalyzeUI.Localization;
using AnalyzeUI.NodeViews.Models;
using LUE.Localization;
using Xunit;

namespace AnalyzeUI.Tests
{
	public class FileSystemModelTests
	{
		public FileSystemModelTests()
		{
			// The texts are loaded and English is set before each test, because every expected
			// string is an English text.
			Lang.Load(LangData.Data);
			Lang.Language = "en";
		}

		[Theory]
		[InlineData(1, "File")]
		[InlineData(2, "Folder")]
		[InlineData(3, "")]
		public void NamesTheItemType(long type, string text)
		{
			Assert.Equal(text, new FileSystemModel { Type = type }.TypeOfString);
		}

		[Fact]
		public void GivesTheLowercaseExtensionOfThePath()
		{
			Assert.Equal(".txt", new FileSystemModel { Path = "/private/var/Notes.TXT" }.Extension);
			Assert.Equal(string.Empty, new FileSystemModel { Path = "/private/var/Notes" }.Extension);
			Assert.Null(new FileSystemModel().Extension);
		}

		[Theory]
		[InlineData(0x01008000L, "File", "Create")]
		// Folder, an unnamed bit 0x8, Created and Modified: the unnamed bit is dropped.
		[InlineData(0x11000009L, "Folders", "Create;Modify")]
		[InlineData(0L, "", "")]
		public void SplitsTheFlagsIntoEventTypeAndFlags(long flags, string eventType, string rest)
		{
			var model = new FileSystemModel { Flags = flags };

			Assert.Equal(eventType, model.EventTypeOfString);
			Assert.Equal(rest, model.FlagsOfString);
		}
	}
}
