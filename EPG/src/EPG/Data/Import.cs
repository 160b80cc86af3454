using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Text;
using BaseTypes;

[assembly: InternalsVisibleTo("Tests")]

namespace EPG.Data
{
	/// <summary>
	/// Reads the guide files the open dialog offers.
	/// </summary>
	public static class Import
	{
		/// <summary>
		/// Document attributes of the last XMLTV file read; null after any other format.
		/// </summary>
		public static XmlInfo m_LastXmlInfo;

		const string JTV_HEADER = "JTV 3.x TV Program Data";

		/// <summary>
		/// Chooses the format by extension: ".gz" and ".zip" are packed XMLTV, ".ndx"/".pdt" is a
		/// JTV pair (both files are read), anything else is XMLTV.
		/// A file that holds no guide of its format throws. xmlTitle gets the XMLTV source or
		/// generator name when the file gives one.
		/// </summary>
		public static List<ImportEpgChannel> ReadEpgFile(NoPCL.PclFile file, object param1, object param2, IProgressDisplay progress, ref string xmlTitle)
		{
			m_LastXmlInfo = null;
			string path = file.GetPath();
			string ext = Path.GetExtension(path).ToLowerInvariant();
			if (ext == ".ndx" || ext == ".pdt")
			{
				byte[] ndx = ReadAll(NoPCL.API.Owner.File_FromUri(Path.ChangeExtension(path, ".ndx")));
				byte[] pdt = ReadAll(NoPCL.API.Owner.File_FromUri(Path.ChangeExtension(path, ".pdt")));
				return new List<ImportEpgChannel>() { ReadJtv(Path.GetFileNameWithoutExtension(path), ndx, pdt) };
			}
			List<ImportEpgChannel> res;
			using (Stream s = file.OpenExistsStreamForRead())
			{
				if (ext == ".gz")
				{
					using (GZipStream gz = new GZipStream(s, CompressionMode.Decompress))
						res = ReadXmlTV(gz, progress, ref xmlTitle);
				}
				else if (ext == ".zip")
					res = ReadZip(s, progress, ref xmlTitle);
				else
					res = ReadXmlTV(s, progress, ref xmlTitle);
			}
			file.AfterCloseLastStream();
			return res;
		}

		static byte[] ReadAll(NoPCL.PclFile file)
		{
			byte[] res;
			using (Stream s = file.OpenExistsStreamForRead())
			using (MemoryStream ms = new MemoryStream())
			{
				s.CopyTo(ms);
				res = ms.ToArray();
			}
			file.AfterCloseLastStream();
			return res;
		}

		static List<ImportEpgChannel> ReadXmlTV(Stream s, IProgressDisplay progress, ref string xmlTitle)
		{
			XmlTVImport imp = new XmlTVImport(progress);
			List<ImportEpgChannel> res = imp.ReadXmlFile(s);
			m_LastXmlInfo = imp.m_LastXmlInfo;
			// No "tv" element: not an XMLTV document at all.
			if (res == null || m_LastXmlInfo == null)
				throw new InvalidDataException("No XMLTV guide in the file");
			string title;
			if (m_LastXmlInfo.m_DocAttrs.TryGetValue("source-info-name", out title) || m_LastXmlInfo.m_DocAttrs.TryGetValue("generator-info-name", out title))
				xmlTitle = title;
			return res;
		}

		/// <summary>
		/// The first XMLTV file of the archive.
		/// </summary>
		static List<ImportEpgChannel> ReadZip(Stream s, IProgressDisplay progress, ref string xmlTitle)
		{
			using (ZipArchive zip = new ZipArchive(s, ZipArchiveMode.Read))
			{
				foreach (ZipArchiveEntry e in zip.Entries)
				{
					string ext = Path.GetExtension(e.FullName).ToLowerInvariant();
					if (ext == ".xml" || ext == ".xmltv")
					{
						using (Stream es = e.Open())
							return ReadXmlTV(es, progress, ref xmlTitle);
					}
				}
				throw new InvalidDataException("No guide file in the archive");
			}
		}

		/// <summary>
		/// One JTV channel. The .ndx file holds a 16-bit record count and 12-byte records: two
		/// zero bytes, the start as a FILETIME of local wall-clock time, and the 16-bit offset of
		/// the title in the .pdt file. The .pdt file starts with JTV_HEADER; each title there is
		/// a 16-bit length and that many Windows-1251 bytes. A programme lasts until the next one,
		/// the last one until midnight (UTC) of its day. Titles have no language and are stored as
		/// English, as XMLTV texts without "lang" are.
		/// </summary>
		static ImportEpgChannel ReadJtv(string name, byte[] ndx, byte[] pdt)
		{
			if (pdt.Length < JTV_HEADER.Length || Encoding.ASCII.GetString(pdt, 0, JTV_HEADER.Length) != JTV_HEADER)
				throw new InvalidDataException("Not a JTV programme file");
			Encoding enc = Tools.Encodings.GetEncoding(1251);
			uint lng = LanguageID.From2Chars("en").UIntValue;
			ImportEpgChannel ch = new ImportEpgChannel();
			ch.Caption = name;
			ch.Xmltv_TvgID = name;
			ch.ChannelTypeImage = EImageIndex.VideoFree;
			ch.ChannelID.m_TransponderID = 1;
			int count = BitConverter.ToUInt16(ndx, 0);
			for (int i = 0; i < count; i++)
			{
				int pos = 2 + i * 12;
				DateTime local = new DateTime(1601, 1, 1).AddTicks(BitConverter.ToInt64(ndx, pos + 2));
				int offset = BitConverter.ToUInt16(ndx, pos + 10);
				EpgEvent ev = new EpgEvent();
				ev.UtcTime = DateTime.SpecifyKind(local, DateTimeKind.Local).ToUniversalTime();
				ev.Strings[lng] = new EpgEventText(enc.GetString(pdt, offset + 2, BitConverter.ToUInt16(pdt, offset)), string.Empty);
				ch.EpgEvents.Add(ev);
			}
			ch.EpgEvents.Sort((x, y) => x.UtcTime.CompareTo(y.UtcTime));
			for (int i = 0; i < ch.EpgEvents.Count; i++)
			{
				EpgEvent ev = ch.EpgEvents[i];
				ev.Duration = i + 1 < ch.EpgEvents.Count ? ch.EpgEvents[i + 1].UtcTime - ev.UtcTime
					: ev.UtcTime.Date.AddDays(1) - ev.UtcTime;
			}
			return ch;
		}
	}
}
