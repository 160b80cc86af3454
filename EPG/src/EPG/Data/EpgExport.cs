/*
 * Writes chosen channels of a guide to disk in two formats: XMLTV, where each programme carries
 * every text language it has, and an HTML page in one language. Both hold the storage's lock while
 * they walk the event lists, so events arriving from the engine wait until the walk ends. The
 * XMLTV writer writes to the file while it holds the lock. The HTML writer builds the whole page
 * in memory and writes the file after it releases the lock. Channels come out in the order of the
 * given list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using BaseTypes;

namespace EPG.Data
{
	/// <summary>
	/// Writes the listed channels of a storage to a file.
	/// </summary>
	public static class EpgExport
	{
		/// <summary>
		/// XMLTV with every text language of each programme; times are UTC ("+0000").
		/// </summary>
		public static void ExportXmlTV(string fileName, EpgDataStorage storage, List<EpgChannel> channels)
		{
			XmlWriterSettings xs = new XmlWriterSettings();
			xs.Indent = true;
			// Passing false to UTF8Encoding leaves out the byte-order mark; the HTML file is
			// written the same way.
			xs.Encoding = new UTF8Encoding(false);
			lock (storage)
			{
				using (XmlWriter w = XmlWriter.Create(fileName, xs))
				{
					w.WriteStartDocument();
					w.WriteStartElement("tv");
					w.WriteAttributeString("generator-info-name", "ProgGuide");
					// Every channel element is written before any programme, which is the order
					// XMLTV requires.
					foreach (EpgChannel ch in channels)
					{
						w.WriteStartElement("channel");
						w.WriteAttributeString("id", ch.OrigenalChannel.m_ID.GetAsString());
						w.WriteElementString("display-name", ch.OrigenalChannel.m_Caption);
						w.WriteEndElement();
					}
					foreach (EpgChannel ch in channels)
					{
						string id = ch.OrigenalChannel.m_ID.GetAsString();
						foreach (EpgEvent ev in ch.Events)
						{
							w.WriteStartElement("programme");
							// Times are stored in UTC, so the offset is written as +0000. For
							// example, a programme starting at 14:05:00 UTC is written as yyyyMMdd
							// plus "140500 +0000".
							w.WriteAttributeString("start", ev.UtcTime.ToString("yyyyMMddHHmmss") + " +0000");
							w.WriteAttributeString("stop", ev.UtcEndTime.ToString("yyyyMMddHHmmss") + " +0000");
							w.WriteAttributeString("channel", id);
							WriteTexts(w, ev, "title", t => t.Caption);
							WriteTexts(w, ev, "desc", t => t.Description);
							// AdditionDescription goes out as the XMLTV category.
							WriteTexts(w, ev, "category", t => t.AdditionDescription);
							w.WriteEndElement();
						}
					}
					w.WriteEndElement();
					w.WriteEndDocument();
				}
			}
		}

		static void WriteTexts(XmlWriter w, EpgEvent ev, string tag, Func<EpgEventText, string> field)
		{
			foreach (KeyValuePair<uint, EpgEventText> kv in ev.Strings)
			{
				string s = field(kv.Value);
				// A language with no value for this field gets no element, so a programme can have
				// a title in a language that has no desc.
				if (string.IsNullOrEmpty(s))
					continue;
				w.WriteStartElement(tag);
				// The dictionary key is turned back into a LanguageID and written as its
				// two-letter code.
				w.WriteAttributeString("lang", new LanguageID(kv.Key).Get2Chars());
				w.WriteString(s);
				w.WriteEndElement();
			}
		}

		/// <summary>
		/// A page with a section per channel: its programmes by local day, each with start and end
		/// time, dates and times written as lngID's culture writes them, and its texts in lngID (or
		/// the nearest language the programme has).
		/// </summary>
		public static void ExportToHTML(string fileName, EpgDataStorage storage, List<EpgChannel> channels, LanguageID lngID)
		{
			CultureInfo ci;
			try
			{
				// GetCultureInfo throws a CultureNotFoundException, which is an ArgumentException,
				// for a name it does not know. In that case dates fall back to the current
				// culture.
				ci = CultureInfo.GetCultureInfo(lngID.Get2Chars());
			}
			catch (ArgumentException)
			{
				ci = CultureInfo.CurrentCulture;
			}
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("<!DOCTYPE html>");
			sb.AppendFormat("<html lang=\"{0}\"><head><meta charset=\"utf-8\"><title>TV Guide</title></head><body>\r\n", lngID.Get2Chars());
			lock (storage)
			{
				foreach (EpgChannel ch in channels)
				{
					sb.AppendFormat("<h2>{0}</h2>\r\n<table>\r\n", WebUtility.HtmlEncode(ch.OrigenalChannel.m_Caption));
					// MinValue does not match a programme's date, so the first programme opens a
					// day header.
					DateTime day = DateTime.MinValue;
					foreach (EpgEvent ev in ch.Events)
					{
						// The start time is marked as UTC before conversion, so its stored Kind
						// does not matter. Days and times follow the machine's time zone; ci only
						// formats them.
						DateTime local = DateTime.SpecifyKind(ev.UtcTime, DateTimeKind.Utc).ToLocalTime();
						// Events are in start order, so a new header is written only where the
						// local date changes.
						if (local.Date != day)
						{
							day = local.Date;
							sb.AppendFormat("<tr><th colspan=\"2\">{0}</th></tr>\r\n", WebUtility.HtmlEncode(day.ToString("D", ci)));
						}
						EpgEventText t = ev.GetDefaultEpgText(lngID);
						sb.AppendFormat("<tr><td>{0} - {1}</td><td><b>{2}</b>",
							local.ToString("t", ci), local.Add(ev.Duration).ToString("t", ci), WebUtility.HtmlEncode(t.Caption));
						if (!string.IsNullOrEmpty(t.Description))
							sb.AppendFormat("<br>{0}", WebUtility.HtmlEncode(t.Description));
						if (!string.IsNullOrEmpty(t.AdditionDescription))
							sb.AppendFormat("<br><i>{0}</i>", WebUtility.HtmlEncode(t.AdditionDescription));
						sb.AppendLine("</td></tr>");
					}
					sb.AppendLine("</table>");
				}
			}
			sb.AppendLine("</body></html>");
			File.WriteAllText(fileName, sb.ToString(), new UTF8Encoding(false));
		}
	}
}
