/*
 * Imports guide files into an EpgDataStorage and exports them again: XMLTV plain, gzip and zip,
 * JTV index and data pairs, broken files, and XMLTV and HTML export. Open repeats the form's open
 * steps, reading the file into an import list and building a channel group for it, and Dump turns
 * a storage into text so two imports can be compared whole. Every test gets its own temp folder,
 * made in the constructor and deleted with its files in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using BaseTypes;
using EPG.Data;
using Xunit;

namespace Tests.EpgData
{
	public class GuideFileTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance per test, so each test writes into a fresh, uniquely named
		/// folder.
		/// </summary>
		readonly string m_Dir = Path.Combine(Path.GetTempPath(), "epgdata_" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// The guide mixes cases on purpose: c.tv has programmes but no channel element, the Film
		/// programme has a zone name and no stop, b.tv's programme comes last in the file although
		/// it is earliest, and News carries English and German texts.
		/// </summary>
		const string Guide = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<tv source-info-name=""Hand made"" generator-info-name=""test"">
  <channel id=""a.tv""><display-name lang=""en"">Alpha</display-name></channel>
  <channel id=""b.tv""><display-name>Beta</display-name></channel>
  <programme start=""20240115103000 +0100"" stop=""20240115113000 +0100"" channel=""a.tv"">
    <title lang=""en"">News</title><title lang=""de"">Nachrichten</title>
    <desc lang=""en"">World news</desc><desc lang=""de"">Weltnachrichten</desc><category lang=""en"">Current affairs</category>
  </programme>
  <programme start=""20240115113000 CET"" channel=""a.tv""><title lang=""en"">Film</title></programme>
  <programme start=""20240115200000 +0000"" stop=""20240115210000 +0000"" channel=""c.tv""><title>Late show</title></programme>
  <programme start=""20240115090000 +0000"" stop=""20240115100000 +0000"" channel=""b.tv""><title lang=""en"">Morning</title></programme>
</tv>";

		static readonly LanguageID En = LanguageID.From2Chars("en");
		static readonly LanguageID De = LanguageID.From2Chars("de");

		public GuideFileTests()
		{
			Directory.CreateDirectory(m_Dir);
		}

		public void Dispose()
		{
			Directory.Delete(m_Dir, true);
		}

		string Write(string name, byte[] data)
		{
			string path = Path.Combine(m_Dir, name);
			File.WriteAllBytes(path, data);
			return path;
		}

		string Write(string name, string text)
		{
			return Write(name, Encoding.UTF8.GetBytes(text));
		}

		/// <summary>
		/// The steps BaseEpgForm.OpenFile takes.
		/// </summary>
		static EpgDataStorage Open(string path)
		{
			string title = "";
			List<ImportEpgChannel> list = Import.ReadEpgFile(NoPCL.API.Owner.File_FromUri(path), null, null, null, ref title);
			EpgDataStorage st = new EpgDataStorage();
			// An empty import list leaves the storage empty instead of building a channel group
			// for nothing.
			if (list.Count > 0)
			{
				ChList.Storage.DevChannelsGroup g = st.CreateFakeChListForEpgList(list, new ChList.ChannelList(null));
				st.ImportList(list, DeviceID.Empty(), g);
			}
			return st;
		}

		static List<EpgChannel> Channels(EpgDataStorage st)
		{
			List<EpgChannel> list = new List<EpgChannel>();
			st.GetListCopy(list);
			// Sorting by caption makes the result independent of the storage's own order.
			return list.OrderBy(c => c.OrigenalChannel.m_Caption).ToList();
		}

		static EpgChannel Channel(EpgDataStorage st, string caption)
		{
			return Channels(st).Single(c => c.OrigenalChannel.m_Caption == caption);
		}

		/// <summary>
		/// One line per channel caption, then one per event with its UTC time, duration and every
		/// language's caption, description and additional description, languages ordered by key.
		/// </summary>
		static string Dump(EpgDataStorage st)
		{
			StringBuilder sb = new StringBuilder();
			foreach (EpgChannel ch in Channels(st))
			{
				sb.AppendLine(ch.OrigenalChannel.m_Caption);
				foreach (EpgEvent ev in ch.Events)
				{
					sb.Append(ev.UtcTime.ToString("s") + " " + ev.Duration);
					foreach (var kv in ev.Strings.OrderBy(k => k.Key))
						sb.Append(" " + new LanguageID(kv.Key).GetLanguageID3() + ":" + kv.Value.Caption + "/" + kv.Value.Description + "/" + kv.Value.AdditionDescription);
					sb.AppendLine();
				}
			}
			return sb.ToString();
		}

		[Fact]
		public void XmlTV_ImportsChannelsUtcTimesAndLanguages()
		{
			EpgDataStorage st = Open(Write("guide.xml", Guide));

			// c.tv has no channel element, so it gets a made-up caption from its id.
			Assert.Equal(new[] { "Alpha", "Beta", "Unknow channel c.tv" }, Channels(st).Select(c => c.OrigenalChannel.m_Caption));
			// Four programmes in all: two on Alpha, one on c.tv, one on Beta.
			Assert.Equal(4, st.GetTotalEventsCount());
			EpgEventList a = Channel(st, "Alpha").Events;
			// The +0100 offset is subtracted: 10:30 local gives 09:30 UTC, and the 11:30 stop
			// gives one hour.
			Assert.Equal(new DateTime(2024, 1, 15, 9, 30, 0), a[0].UtcTime);
			Assert.Equal(TimeSpan.FromHours(1), a[0].Duration);
			// CET start, no stop, last of its channel: runs to UTC midnight.
			Assert.Equal(new DateTime(2024, 1, 15, 10, 30, 0), a[1].UtcTime);
			// From 10:30 UTC to midnight is 13.5 hours.
			Assert.Equal(TimeSpan.FromHours(13.5), a[1].Duration);
			Assert.Equal("Nachrichten", a[0].GetDefaultEpgText(De).Caption);
			Assert.Equal("Weltnachrichten", a[0].GetDefaultEpgText(De).Description);
			Assert.Equal("World news", a[0].GetDefaultEpgText(En).Description);
			// Film has only an English title, yet asking for German still returns it, so a missing
			// language falls back to what exists.
			Assert.Equal("Film", a[1].GetDefaultEpgText(De).Caption);
			Assert.Equal(new DateTime(2024, 1, 15, 20, 0, 0), Channel(st, "Unknow channel c.tv").Events[0].UtcTime);
			// English counts 4 events because the untagged Late show title counts as English; only
			// News has German.
			Assert.Equal(new Dictionary<uint, int> { { En.UIntValue, 4 }, { De.UIntValue, 1 } }, st.GetLanguageList(Channels(st)));
			// m_LastXmlInfo is static and holds the document attributes of the last XMLTV read.
			Assert.Equal("Hand made", Import.m_LastXmlInfo.m_DocAttrs["source-info-name"]);
			Assert.Equal("test", Import.m_LastXmlInfo.m_DocAttrs["generator-info-name"]);
		}

		[Theory]
		[InlineData("guide.xml.gz")]
		[InlineData("guide.zip")]
		public void PackedXmlTV_GivesSameAsPlain(string name)
		{
			string plain = Dump(Open(Write("guide.xml", Guide)));
			MemoryStream ms = new MemoryStream();
			if (name.EndsWith(".gz"))
			{
				// leaveOpen keeps ms usable after disposing the gzip stream, which flushes the
				// compressed bytes into it.
				using (GZipStream gz = new GZipStream(ms, CompressionMode.Compress, true))
					gz.Write(Encoding.UTF8.GetBytes(Guide), 0, Encoding.UTF8.GetByteCount(Guide));
			}
			else
			{
				// The entry sits in a subfolder, so the importer must find the guide inside the
				// archive rather than at its root.
				using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
				using (StreamWriter w = new StreamWriter(zip.CreateEntry("tv/guide.xml").Open()))
					w.Write(Guide);
			}
			// Clearing the static first proves the packed read set it again.
			Import.m_LastXmlInfo = null;

			Assert.Equal(plain, Dump(Open(Write(name, ms.ToArray()))));
			Assert.Equal("Hand made", Import.m_LastXmlInfo.m_DocAttrs["source-info-name"]);
		}

		/// <summary>
		/// Builds a JTV pair in memory. The data part has a 26-byte header, then for each title a
		/// two-byte length and its bytes in code page 1251. The index holds a two-byte count, then
		/// per event two zero bytes, eight bytes of ticks since 1601-01-01 and the two-byte offset
		/// of the title's length prefix in the data.
		/// </summary>
		static byte[] Jtv(out byte[] pdt, params object[] timeAndTitle)
		{
			Encoding cp = Tools.Encodings.GetEncoding(1251);
			MemoryStream p = new MemoryStream();
			p.Write(Encoding.ASCII.GetBytes("JTV 3.x TV Program Data\n\n\n"), 0, 26);
			MemoryStream n = new MemoryStream();
			n.Write(BitConverter.GetBytes((ushort)(timeAndTitle.Length / 2)), 0, 2);
			for (int i = 0; i < timeAndTitle.Length; i += 2)
			{
				byte[] title = cp.GetBytes((string)timeAndTitle[i + 1]);
				n.Write(new byte[2], 0, 2);
				n.Write(BitConverter.GetBytes(((DateTime)timeAndTitle[i]).Ticks - new DateTime(1601, 1, 1).Ticks), 0, 8);
				// The offset is taken before the title is written, so the first entry points at
				// 26, just past the header.
				n.Write(BitConverter.GetBytes((ushort)p.Position), 0, 2);
				p.Write(BitConverter.GetBytes((ushort)title.Length), 0, 2);
				p.Write(title, 0, title.Length);
			}
			pdt = p.ToArray();
			return n.ToArray();
		}

		[Fact]
		public void JtvPair_Imports()
		{
			DateTime t1 = new DateTime(2024, 1, 15, 6, 0, 0), t2 = new DateTime(2024, 1, 15, 7, 30, 0);
			byte[] pdt;
			byte[] ndx = Jtv(out pdt, t1, "Новости", t2, "Погода");
			// The data file shares the index's base name, which also becomes the channel caption.
			Write("Первый.pdt", pdt);
			EpgDataStorage st = Open(Write("Первый.ndx", ndx));

			EpgEventList ev = Channel(st, "Первый").Events;
			// JTV times are read as local time, so the expected UTC values come from converting
			// them.
			DateTime u1 = DateTime.SpecifyKind(t1, DateTimeKind.Local).ToUniversalTime();
			DateTime u2 = DateTime.SpecifyKind(t2, DateTimeKind.Local).ToUniversalTime();
			Assert.Equal(2, ev.Count);
			Assert.Equal(u1, ev[0].UtcTime);
			Assert.Equal("Новости", ev[0].GetDefaultEpgText(En).Caption);
			// The first event runs up to the next start; the last runs to the UTC midnight after
			// its start.
			Assert.Equal(u2 - u1, ev[0].Duration);
			Assert.Equal("Погода", ev[1].GetDefaultEpgText(En).Caption);
			Assert.Equal(u2.Date.AddDays(1) - u2, ev[1].Duration);
		}

		[Theory]
		[InlineData("bad.xml")]
		[InlineData("bad.gz")]
		[InlineData("bad.zip")]
		[InlineData("bad.ndx")]
		public void BrokenFile_Throws(string name)
		{
			// The ndx case finds a partner data file whose header is wrong.
			Write("bad.pdt", "no JTV header here");
			string path = Write(name, "this is not a guide");
			// ThrowsAny also accepts exceptions derived from InvalidDataException.
			Assert.ThrowsAny<InvalidDataException>(() => Open(path));
		}

		[Fact]
		public void ExportXmlTV_ReimportsSameGuide()
		{
			EpgDataStorage st = Open(Write("guide.xml", Guide));
			string file = Path.Combine(m_Dir, "out.xml");

			EpgExport.ExportXmlTV(file, st, Channels(st));

			// Exporting and reopening must give the same dump, texts and durations included.
			Assert.Equal(Dump(st), Dump(Open(file)));
		}

		[Fact]
		public void ExportHtml_ListsEachChannelInChosenLanguage()
		{
			EpgDataStorage st = Open(Write("guide.xml", Guide));
			string file = Path.Combine(m_Dir, "out.html");

			EpgExport.ExportToHTML(file, st, Channels(st), De);

			string html = File.ReadAllText(file);
			System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.GetCultureInfo("de");
			// The page shows local times formatted for German: the long date, and the start and
			// end as short times joined by " - ".
			DateTime start = new DateTime(2024, 1, 15, 9, 30, 0, DateTimeKind.Utc).ToLocalTime();
			foreach (string s in new[] { "<h2>Alpha</h2>", "<h2>Beta</h2>", "Nachrichten", "Weltnachrichten", "Film", "Late show",
				start.ToString("D", ci), start.ToString("t", ci) + " - " + start.AddHours(1).ToString("t", ci) })
				Assert.Contains(s, html);
			// Only the chosen language is written, so the English description must not appear.
			Assert.DoesNotContain("World news", html);
		}
	}
}
