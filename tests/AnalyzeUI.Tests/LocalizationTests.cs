/*
 * Checks the text table and the Lang service together: an enum member with a key shows as that
 * key's text, Get formats with the current language's text and gives an unknown key back as it is,
 * and every key has a row with one text for each of the three languages.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using AnalyzeUI.Localization;
using LUE.Localization;
using Xunit;

// Lang holds one current language for the whole program, so tests that read it run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AnalyzeUI.Tests
{
	public class LocalizationTests
	{
		/// <summary>
		/// With this attribute, TypeDescriptor.GetConverter returns LangTypeConverter for the enum
		/// in the first test.
		/// </summary>
		[TypeConverter(typeof(LangTypeConverter))]
		public enum Answer
		{
			[Lang(LangKey.View_Yes)] Yes,
			[Lang(LangKey.View_No)] No,
			/// <summary>
			/// Unlabelled has no key, so the converter gives null for it, as it does for the
			/// undefined value 42 and for null.
			/// </summary>
			Unlabelled,
		}

		public LocalizationTests()
		{
			// As the start loads the texts.
			Lang.Load(LangData.Data);
			Lang.Language = "en";
		}

		[Fact]
		public void ShowsAnEnumMemberAsTheTextOfItsKey()
		{
			Assert.Equal("Yes", TypeDescriptor.GetConverter(typeof(Answer)).ConvertToString(Answer.Yes));
		}

		[Fact]
		public void ConvertsOnlyNamedMembersThatCarryAKey()
		{
			var converter = new LangTypeConverter(typeof(Answer));

			Assert.Equal("No", converter.ConvertTo(null, null, Answer.No, typeof(string)));
			Assert.Null(converter.ConvertTo(null, null, Answer.Unlabelled, typeof(string)));
			Assert.Null(converter.ConvertTo(null, null, (Answer)42, typeof(string)));
			Assert.Null(converter.ConvertTo(null, null, null, typeof(string)));
		}

		[Theory]
		[InlineData("zh", "检材(3)")]
		[InlineData("en", "Packages (3)")]
		[InlineData("pt", "Material de inspeção (3)")]
		public void GivesTheCurrentLanguagesTextFormattedWithItsArguments(string language, string text)
		{
			// Each case sets its own language. xUnit builds a new instance for each test, so the
			// constructor sets English again before the next one.
			Lang.Language = language;

			Assert.Equal(text, Lang.Get(LangKey.CaseCenterView_Packages1, 3));
		}

		[Fact]
		public void TellsASimCardThatIsMissingFromOneThatIsThere()
		{
			Assert.Equal("With SIM card", Lang.Get(LangKey.DeviceInfo_With_SIM_Card));
			Assert.Equal("No SIM card", Lang.Get(LangKey.DeviceInfo_No_SIM_Card));
		}

		[Fact]
		public void FormatsADateWithThePortugueseDateFormat()
		{
			Lang.Language = "pt";

			Assert.Equal("2024 ano 3 mês 5 dia 14:07:09",
				new DateTime(2024, 3, 5, 14, 7, 9).ToString(Lang.Get(LangKey.Translation_DateTime_Formatting), CultureInfo.InvariantCulture));
		}

		[Fact]
		public void GivesTheTextAsItIsWithoutArgumentsAndTheKeyItselfWhenUnknown()
		{
			Assert.Equal("Case{0}", Lang.Get(LangKey.CaseCenterView_CaseArgs1));
			// Passing null gives a null argument array, which Format treats as no arguments, so
			// the placeholder stays in the text.
			Assert.Equal("Case{0}", Lang.Get("CaseCenterView_CaseArgs1", null));
			Assert.Equal("No_Such_Key", Lang.Get("No_Such_Key", 1));
		}

		[Fact]
		public void EveryKeyHasARowOfThreeTexts()
		{
			foreach (var key in Enum.GetNames(typeof(LangKey)))
			{
				Assert.True(LangData.Data.TryGetValue(key, out var row), key);
				Assert.Equal(3, row.Length);
			}
		}
	}
}
