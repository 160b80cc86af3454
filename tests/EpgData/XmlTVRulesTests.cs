/*
 * Tests XmlTVImport rules directly on small documents: how start and stop times are read, how
 * missing or impossible durations are filled, and how texts in several languages are joined. Read
 * wraps the given programme elements in a tv document with the single channel "a" and returns the
 * import list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BaseTypes;
using EPG.Data;
using Xunit;

namespace Tests.EpgData
{
	public class XmlTVRulesTests
	{
		static List<ImportEpgChannel> Read(string programmes)
		{
			string xml = "<tv><channel id=\"a\"><display-name>A</display-name></channel>" + programmes + "</tv>";
			return new XmlTVImport(null).ReadXmlFile(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
		}

		/// <summary>
		/// Worked examples: 10:30 at -0330 is 14:00 UTC, the 12-digit form has no seconds, CET
		/// counts as +0100, no zone means UTC, and a trimmed date alone gives midnight. An unknown
		/// zone name, month 13, 30 February, a letter or a bare year gives DateTime.MinValue.
		/// </summary>
		[Theory]
		[InlineData("20240115103000 +0100", "2024-01-15T09:30:00")]
		[InlineData("20240115103000 -0330", "2024-01-15T14:00:00")]
		[InlineData("202401151030 +0130", "2024-01-15T09:00:00")]
		[InlineData("202401151030", "2024-01-15T10:30:00")]
		[InlineData("20240115103000 CET", "2024-01-15T09:30:00")]
		[InlineData("20240115103000", "2024-01-15T10:30:00")]
		[InlineData(" 20240115 ", "2024-01-15T00:00:00")]
		[InlineData("20240115103000 XYZ", null)]
		[InlineData("20241315103000", null)]
		[InlineData("20240230120000", null)]
		[InlineData("2024x115103000", null)]
		[InlineData("2024", null)]
		public void ReadTime_ZonesNamesAndMalformed(string input, string expectedUtc)
		{
			DateTime t = new XmlTVImport(null).ReadTime(input);
			Assert.Equal(expectedUtc == null ? DateTime.MinValue : DateTime.Parse(expectedUtc), t);
		}

		[Fact]
		public void FixTime_FillsMissingAndNegativeDurations()
		{
			// Expected results: the bad start is dropped, leaving four events in start order. The
			// first has no stop and runs to the 09:00 start, 1 h. The second stops before it
			// starts and also gets 1 h up to the 10:00 start. The last has no stop and runs to
			// midnight, 1.5 h.
			List<ImportEpgChannel> list = Read(
				"<programme start=\"20240115080000\" channel=\"a\"><title>1</title></programme>" +
				"<programme start=\"20240115090000\" stop=\"20240115083000\" channel=\"a\"><title>2</title></programme>" +
				"<programme start=\"bad\" channel=\"a\"><title>dropped</title></programme>" +
				"<programme start=\"20240115223000\" channel=\"a\"><title>3</title></programme>" +
				"<programme start=\"20240115100000\" stop=\"20240115101500\" channel=\"a\"><title>kept</title></programme>");

			List<EpgEvent> ev = list[0].EpgEvents;
			Assert.Equal(4, ev.Count);
			Assert.Equal(TimeSpan.FromHours(1), ev[0].Duration);
			Assert.Equal(TimeSpan.FromHours(1), ev[1].Duration);
			Assert.Equal(TimeSpan.FromMinutes(15), ev[2].Duration);
			Assert.Equal(new DateTime(2024, 1, 15, 22, 30, 0), ev[3].UtcTime);
			Assert.Equal(TimeSpan.FromHours(1.5), ev[3].Duration);
		}

		[Fact]
		public void MultiLanguageTexts_JoinPerLanguageAndFollowCaptions()
		{
			// The untagged title counts as English and is joined after Alpha with "; ". Its text
			// still holds an entity after XML parsing, which is decoded once more. The blank
			// English title is skipped, de-DE is read as German, and category and sub-title join
			// into the additional description.
			List<ImportEpgChannel> list = Read(
				"<programme start=\"20240115080000\" stop=\"20240115090000\" channel=\"a\">" +
				"<title lang=\"en\">Alpha</title><title>Beta &amp;quot;x&amp;quot;</title><title lang=\"en\">  </title>" +
				"<title lang=\"de-DE\">Gamma</title><desc lang=\"fr\">orphan</desc><desc lang=\"de\">Text</desc>" +
				"<category lang=\"en\">Drama</category><sub-title lang=\"en\">Part 1</sub-title></programme>");

			EpgEvent ev = list[0].EpgEvents[0];
			LanguageID en = LanguageID.From2Chars("en"), de = LanguageID.From2Chars("de");
			Assert.Equal(2, ev.Strings.Count);
			Assert.Equal("Alpha; Beta \"x\"", ev.Strings[en.UIntValue].Caption);
			Assert.Equal("Drama; Part 1", ev.Strings[en.UIntValue].AdditionDescription);
			Assert.Equal("Gamma", ev.Strings[de.UIntValue].Caption);
			Assert.Equal("Text", ev.Strings[de.UIntValue].Description);
			// French has a description but no title, so no French text is made.
			Assert.False(ev.Strings.ContainsKey(LanguageID.From2Chars("fr").UIntValue));
			Assert.True(ev.IsContentPresent);
			// The content text of an event is its additional description in the asked language.
			Assert.Equal("Drama; Part 1", ev.GetContentAsString(en));
		}
	}
}
