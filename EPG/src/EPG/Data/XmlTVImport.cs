/*
 * Parses an XMLTV document read from a stream into a list of ImportEpgChannel objects with their
 * EPG events attached. ReadXmlFile resets the per-import state, opens an XmlReader held in m_xml
 * for the duration of the call and runs ParseXmlTV. ParseXmlTV makes one forward pass: channel
 * elements become XmlTvChannel entries keyed by id, and each programme element starts an
 * XmlTVEvent that gathers the following title, desc and detail elements until the next programme
 * or the end of input. Finished events are inserted into their channel's list in start-time order,
 * FixTime then fills in missing durations, and each channel is copied into the result list, with
 * every time converted to UTC by ReadTime.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using BaseTypes;
using ChList;
using EPG.Data;
using Tools;

namespace EPG.Data
{
	class XmlTVImport
	{
		protected Stream m_InStream;
		/// <summary>
		/// Set only while ReadXmlFile runs; the Read helpers below work on it and so must only be
		/// called during a ParseXmlTV pass.
		/// </summary>
		protected XmlReader m_xml;
		public XmlInfo m_LastXmlInfo;
		private IProgressDisplay m_ProgressDisplay;
		/// <summary>
		/// Keyed by the XMLTV channel id; a later channel element with the same id replaces the
		/// entry, and a programme naming an unknown id adds one.
		/// </summary>
		protected Dictionary<string, XmlTvChannel> m_Channels = new Dictionary<string, XmlTvChannel>();
		/// <summary>
		/// ReadXmlFile and GetEpgChannelList return this same list instance, and it is cleared at
		/// the start of every ReadXmlFile call, so a caller that keeps it across imports sees it
		/// change.
		/// </summary>
		private List<ImportEpgChannel> m_ResultList = new List<ImportEpgChannel>();
		
		public XmlTVImport(IProgressDisplay pd) {m_ProgressDisplay = pd;}
		
		public List<ImportEpgChannel> GetEpgChannelList()
		{ return m_ResultList; }
		
		private void RaiseIncProgress()
		{
			if (m_ProgressDisplay != null)
				m_ProgressDisplay.IProgressDisplay_Inc();
		}
		
		public List<ImportEpgChannel> ReadXmlFile(Stream stream)
		{
			try 
			{
				m_ResultList.Clear();
				m_Channels.Clear();
				if (m_ProgressDisplay != null)
					m_ProgressDisplay.IProgressDisplay_Init(102);
				XmlReaderSettings Xrs = new XmlReaderSettings();
				Xrs.IgnoreWhitespace = true;
				m_InStream = stream;
				
				List<ImportEpgChannel> result = null;
				using (MySafeStreamReaderForXml MySafeStream = new MySafeStreamReaderForXml(m_InStream))
				{
					using (var xmlreader = m_xml = MyFileFunctions.CreateXmlReader(MySafeStream))
					{
						// ParseXmlTV has a single return, which returns true, so a null result
						// comes from the catch below.
						result = ParseXmlTV() ? m_ResultList : null;
					}
					m_xml = null;
				}
				return result;
			}
			catch (Exception E)
			{
				// Any exception, including one thrown inside ParseXmlTV, is logged and turns the
				// whole import into a null result.
				ChList.ChannelList.g_Log.WriteLine("ReadXmlFile Excp! "+E.ToString());
				return null;
			}
		}

		private MultiLanguageString ReadMultiLanguageString(string tagName)
		{
			return this.ReadMultiLanguageString(tagName, false);
		}

		private void ReadMultiLanguageElement(MultiLanguageString mlStr)
		{
			try 
			{
				string lang = m_xml.GetAttribute("lang");
				// Only the first two characters of lang are kept, and a missing or one-character
				// value becomes "en"; for example "de-AT" is stored under "de".
				lang = (string.IsNullOrEmpty(lang) || lang.Length < 2)?"en":lang.Substring(0,2);
				
				// ReadString consumes the element's text content; any error here is swallowed and
				// leaves mlStr unchanged.
				string s = m_xml.ReadString(); 
				s = EpgStrings.FromWeb(s); 
				s = s.Trim();
				if (!string.IsNullOrEmpty(s))
				{
					if (mlStr.ContainsKey(lang))
					{
						// A second element in the same language is appended, so two elements with
						// lang "fr" holding "A" and "B" give "A; B".
						mlStr[lang] += "; "+s;
					}
					else
						mlStr[lang] = s;
				}
			}
			catch { }
		}
				
		/// <summary>
		/// Reads nodes until the first end element and collects every element whose lower-cased
		/// name equals tagName, so tagName must be passed in lower case.
		/// </summary>
		private MultiLanguageString ReadMultiLanguageString(string tagName, bool includeSubNodes)
		{
			var mlStr = new MultiLanguageString();
			while (m_xml.Read())
			{
				try 
				{
					if (m_xml.NodeType == XmlNodeType.EndElement)
						break;
					if (m_xml.NodeType == XmlNodeType.Element && (CfgString.ToLower(m_xml.Name) == tagName))
					{
						this.ReadMultiLanguageElement(mlStr);
					}
				}
				catch { }
			}
			return mlStr;
		}
		
		/// <summary>
		/// Zone abbreviations are matched by prefix in array order, and the first match is replaced
		/// by the offset at the same index in TimeZoneValues, so the two arrays must stay the same
		/// length and aligned.
		/// </summary>
		protected static string[] TimeZoneNames = new string[]{
			"EET", "BST", "CEDT", "CEST", "CET", "EEDT", "CXT", "AWST", "WST", "ACST",
			"AEST", "ACDT", "AEDT", "NFT", "HAST", "HNY", "HADT", "AKST", "HNP", "HAY",
			"AKDT", "PST", "HNR", "MST", "PDT", "HAP", "MDT", "HNC", "CST", "HAR",
			"CDT", "EST", "HAC", "HNE", "HAE", "HNA", "AST", "EDT", "HNT", "NST",
			"ADT", "HAA", "NDT", "HAT"};
		protected static string[] TimeZoneValues = new string[]{
			"+0200","+0100","+0200","+0200","+0100","+0300","+0700","+0800","+0800","+0930",
			"+1000","+1030","+1100","+1130","-1000","-0900","-0900","-0900","-0800","-0800",
			"-0800","-0800","-0700","-0700","-0700","-0700","-0600","-0600","-0600","-0600",
			"-0500","-0500","-0500","-0500","-0400","-0400","-0400","-0400","-0330","-0330",
			"-0300","-0300","-0230","-0230"
		};
		
		/// <summary>
		/// Parses the form yyyyMMdd[HHmm[ss]][zone] and returns the time shifted to UTC; input
		/// shorter than 8 characters, a month or day out of range, or any parse failure yields
		/// DateTime.MinValue, which callers treat as no time.
		/// </summary>
		public DateTime ReadTime(string xmlTVTimeStr)
		{
			string _str = xmlTVTimeStr.Trim();
			if (_str.Length >= 8)
			{
				try 
				{
					double _timeZone = 0; // utc if no time zone

					int _year = int.Parse(_str.Substring(0,4));
					int _month = int.Parse(_str.Substring(4,2));
					int _day = int.Parse(_str.Substring(6,2));
					// Day is only checked against 31; an impossible day such as 31 in a 30-day
					// month makes the DateTime constructor throw, and the catch returns MinValue.
					if (_month > 0 && _month <= 12 && _day > 0 && _day <= 31)
					{
						int _hour = 0;
						int _minute = 0;
						int _sec = 0;

						if (_str.Length >= 12)
						{
							_timeZone = 0d;
							_hour = int.Parse(_str.Substring(8,2));
							_minute = int.Parse(_str.Substring(10,2));
							int _addIndex = 0;
							_sec = 0;
							// Seconds are optional. Position 12, when present, is either seconds or
							// the start of the zone.
							if (_str.Length > 12 && char.IsDigit(_str[12]))
							{
								_sec = int.Parse(_str.Substring(12,2));
								_addIndex = 2;
							}
							// Whatever follows the digits is taken as the zone, either a numeric
							// offset or an abbreviation from TimeZoneNames; an unknown
							// abbreviation makes int.Parse throw, and the whole time becomes
							// MinValue.
							if (_str.Length > 12+_addIndex)
							{
								string gmt = _str.Substring(12+_addIndex).Trim().ToUpper();
								int _off = 0;
								if (gmt.Length > 0)
								{
									char c = gmt[0];
									if (c != '-' && c != '+' && (c < '0' || c > '9'))
									{
										for (int i=0; i<TimeZoneNames.Length; ++i)
											if (gmt.StartsWith(TimeZoneNames[i]))
											{
												gmt = TimeZoneValues[i];
												break;
											}
									}
									_off = int.Parse(gmt);
								}
								
								// The offset is in hhmm form: "+0130" parses to 130, giving 1 +
								// 30/60 = 1.5 hours; "-0330" parses to -330, whose absolute parts
								// give 3.5, negated to -3.5.
								_timeZone = Math.Abs(_off / 100) + Math.Abs(_off % 100) / 60.0;
								if (_off < 0)
									_timeZone = -_timeZone;
							}
						}
						
						DateTime dateTm =  new DateTime(_year,_month,_day,_hour,_minute, _sec);
						// Subtracting the offset gives UTC: 12:00 at +0200 becomes 10:00, and
						// 12:00 at -0330 becomes 15:30.
						dateTm = dateTm.AddHours(-_timeZone);
						return dateTm;
					}
				}
				catch
				{
					return DateTime.MinValue;
				}
			}
			return DateTime.MinValue;
		}
		
		/// <summary>
		/// Events whose start did not parse are dropped. Otherwise the event goes in at the
		/// position BinarySearch reports with XmlTVEvent's start-time comparison, which keeps each
		/// channel's list ordered by UtcTime, as FixTime needs.
		/// </summary>
		private void AddEventToChannel(XmlTVEvent xmlEvent)
		{
			if (xmlEvent == null || xmlEvent.StartTime == DateTime.MinValue)
				return;
			EpgEvent ev = xmlEvent.GetEpgEvent();
			int index = xmlEvent.ParentChannel.EpgEvents.BinarySearch(ev, xmlEvent);
			if (index < 0)
				index = ~index;
			xmlEvent.ParentChannel.EpgEvents.Insert(index, ev);
		}
		
		/// <summary>
		/// An event is committed only when the next programme element starts or after the loop
		/// ends, so title, desc and detail elements attach to the most recent programme, and those
		/// seen before the first programme are skipped.
		/// </summary>
		private bool ParseXmlTV()
		{
			ulong number = 1;
			XmlTVEvent currentEvent = null;
			SortedList usedChannels = new SortedList();
			long percent = 0;
			long lastPercent = 0;
			RaiseIncProgress();
			// Read exceptions are swallowed and the loop goes on; this counter limits how many
			// None nodes the loop tolerates, breaking once it drops below zero.
			int noneCounter = 100;
			while (true)
			{
				try
				{
					if (!m_xml.Read())
						break;
				}
				catch { }
				if (m_xml.NodeType == XmlNodeType.None)
				{
					if (noneCounter-- < 0)
						break;
				}
				XmlNodeType nodeType = m_xml.NodeType;
				if (nodeType == XmlNodeType.None)
				{
					m_xml.MoveToElement();
					continue;
				}
				if (nodeType != XmlNodeType.Element)
					continue;
				
				switch (CfgString.ToLower(m_xml.Name))
				{
					case "tv":
						// Each tv element replaces m_LastXmlInfo with a fresh set of its
						// attributes; MoveToElement brings the reader back from the last attribute
						// to the element.
						m_LastXmlInfo = new XmlInfo();
						if (m_xml.HasAttributes)
						{
							while (m_xml.MoveToNextAttribute())
								m_LastXmlInfo.m_DocAttrs[m_xml.Name] = m_xml.Value;
							m_xml.MoveToElement();
						}
						break;
					case "channel":
					{
						string id = m_xml.GetAttribute("id");
						if (string.IsNullOrEmpty(id))
							break;
						string logo = null;
						MultiLanguageString names = new MultiLanguageString();
						// Children are read up to the first end element; only display-name and
						// icon children are used.
						while (m_xml.Read() && m_xml.NodeType != XmlNodeType.EndElement)
						{
							try
							{
								if (m_xml.NodeType == XmlNodeType.Element)
								{
									if (CfgString.ToLower(m_xml.Name) == "display-name")
									{
										ReadMultiLanguageElement(names);
									}
									else if (CfgString.ToLower(m_xml.Name) == "icon")
									{
										logo = m_xml.GetAttribute("src");
										m_xml.ReadString();
									}
								}
							}
							catch { }
						}
						// A channel without a usable display name is not registered, so its
						// programmes later create an "Unknow channel" placeholder instead.
						if (names.Values.Count <= 0)
							break;
						if ((string)names == "")
							break;
						// number counts channels in creation order from 1 and becomes the
						// transponder part of the channel ID, so every channel created in one
						// import gets a distinct value.
						XmlTvChannel channel = new XmlTvChannel((string)names, id, number++);
						channel.Channel.Xmltv_ChLogo = logo;
						m_Channels[id] = channel;
						break;
					}
					case "programme":
					{
						string channelID = m_xml.GetAttribute("channel");
						if (string.IsNullOrEmpty(channelID))
							break;
						string start = m_xml.GetAttribute("start");
						if (string.IsNullOrEmpty(start))
							break;
						string stop = m_xml.GetAttribute("stop");
						XmlTvChannel channel = null;
						m_Channels.TryGetValue(channelID, out channel);
						if (channel == null)
						{
							// A programme for an undeclared channel id gets a placeholder channel,
							// so its events are still imported.
							channel = new XmlTvChannel("Unknow channel " + channelID, channelID, number++);
							m_Channels[channelID] = channel;
						}
						usedChannels[channelID] = 0;
						if (usedChannels.Count > 0 && m_Channels.Count > 0)
						{
							// Progress is the share of known channels that have had a programme,
							// e.g. 3 of 12 gives 25; placeholder channels enlarge m_Channels and
							// can lower it, and only a rise above the best value so far advances
							// the display.
							percent = usedChannels.Count * 100 / m_Channels.Count;
							if (percent > lastPercent)
							{
								lastPercent = percent;
								RaiseIncProgress();
							}
						}
						// The previous event is committed before the new one replaces it.
						AddEventToChannel(currentEvent);
						currentEvent = new XmlTVEvent(channel);
						currentEvent.StartTime = ReadTime(start);
						// A missing or unparseable stop leaves StopTime at MinValue, which makes
						// the computed duration negative so that FixTime fills it in.
						if (currentEvent.StartTime != DateTime.MinValue)
							currentEvent.StopTime = string.IsNullOrEmpty(stop) ? DateTime.MinValue : ReadTime(stop);
						break;
					}
					case "title":
						if (currentEvent != null)
							ReadMultiLanguageElement(currentEvent.Caption);
						break;
					case "desc":
						if (currentEvent != null)
							ReadMultiLanguageElement(currentEvent.Desctiption);
						break;
					// All of these details go into TechnicalDesctiption, merged per language with
					// "; " like the other texts.
					case "category":
					case "language":
					case "orig-language":
					case "length":
					case "country":
					case "episode-num":
					case "video":
					case "audio":
					case "stereo":
					case "previously-shown":
					case "premiere":
					case "last-chance":
					case "subtitles":
					case "credits":
					case "sub-title":
						if (currentEvent != null)
							ReadMultiLanguageElement(currentEvent.TechnicalDesctiption);
						break;
					case "date":
						if (currentEvent == null)
							break;
						try
						{
							MultiLanguageString date = new MultiLanguageString();
							ReadMultiLanguageElement(date);
							// The date is kept only if it parses as a time, and it overwrites any
							// English detail text gathered so far for this event.
							if (ReadTime((string)date) != DateTime.MinValue)
								currentEvent.TechnicalDesctiption["en"] = (string)date;
						}
						catch (Exception) { }
						break;
				}
			}
			AddEventToChannel(currentEvent);
			RaiseIncProgress();
			// Every registered channel is emitted, including those without events, in dictionary
			// enumeration order; a failure on one channel is logged and that channel is left out.
			foreach (XmlTvChannel channel in m_Channels.Values)
			{
				try
				{
					FixTime(channel);
					channel.Channel.EpgEvents.AddRange(channel.EpgEvents);
					m_ResultList.Add(channel.Channel);
				}
				catch (Exception E)
				{
					ExchangeHub.TaskManager._m.m_Log.WriteLine("Epg import crash: " + E.ToString());
				}
			}
			return true;
		}
		
		/// <summary>
		/// Fills each non-positive duration: up to the next event's start, else up to the channel's
		/// StopTime if set, else to midnight after the start, so an event at 22:30 with no stop
		/// gets 1 hour 30 minutes.
		/// </summary>
		private void FixTime(XmlTvChannel channel)
		{
			for (int i = 0; i < channel.EpgEvents.Count; i++)
			{
				EpgEvent ev = channel.EpgEvents[i];
				if (ev.Duration <= TimeSpan.Zero)
				{
					if (i < channel.EpgEvents.Count - 1)
					{
						EpgEvent next = channel.EpgEvents[i + 1];
						ev.Duration = next.UtcTime - ev.UtcTime;
					}
					else if (channel.StopTime != DateTime.MinValue)
					{
						ev.Duration = channel.StopTime - ev.UtcTime;
					}
					else
					{
						ev.Duration = new DateTime(ev.UtcTime.Year, ev.UtcTime.Month, ev.UtcTime.Day).AddDays(1d) - ev.UtcTime;
					}
				}
			}
		}
		
		/// <summary>
		/// Holds one programme while its child elements are read, and also serves as the comparer
		/// that orders EpgEvents by UtcTime.
		/// </summary>
		private class XmlTVEvent : IComparer<EpgEvent>
		{
			public virtual int Compare(EpgEvent x, EpgEvent y)
			{
				return x.UtcTime.CompareTo(y.UtcTime);
			}
			public XmlTvChannel ParentChannel;
			public DateTime StartTime = DateTime.MinValue;
			public DateTime StopTime = DateTime.MinValue;
			public MultiLanguageString Caption = new MultiLanguageString();
			public MultiLanguageString Desctiption = new MultiLanguageString();
			public MultiLanguageString TechnicalDesctiption = new MultiLanguageString();
			
			public XmlTVEvent(XmlTvChannel ch)
			{
				ParentChannel = ch;
			}
			/// <summary>
			/// Builds one text entry per language found in Caption, so description or detail text
			/// in a language without a caption is not carried over; the additional-descriptor flag
			/// is set when a captioned language also has detail text.
			/// </summary>
			public EpgEvent GetEpgEvent()
			{
				EpgEvent ev = new EpgEvent();
				ev.Duration = StopTime - StartTime;
				ev.UtcTime = StartTime;
				foreach (String langID in Caption.Keys)
				{
					LanguageID _langID = LanguageID.From2Chars(langID);
					String caption = Caption.GetValue(langID);
					if (caption == null) caption = string.Empty;
					String desc = Desctiption.GetValue(langID);
					if (desc == null) desc = string.Empty;
					EpgEventText ss;
					String addDesc = TechnicalDesctiption.GetValue(langID);
					if (addDesc == null)
					{
						ss = new EpgEventText(caption, desc);
					}
					else
					{
						ss = new EpgEventText(caption, desc, addDesc);
						ev.SetAdditionDescriptorFlag();
					}
					ev.Strings[_langID.UIntValue] = ss;
				}
				return ev;
			}
		}
		
		/// <summary>
		/// Pairs the ImportEpgChannel being built with the events collected for it, which are
		/// copied into Channel.EpgEvents only after FixTime.
		/// </summary>
		protected class XmlTvChannel
		{
			public XmlTvChannel(String displayName, String xmltvChannelID, ulong number) 
			{
				Channel = new ImportEpgChannel();
				Channel.Caption = displayName;
				Channel.Xmltv_TvgID = xmltvChannelID;
				Channel.ChannelTypeImage = EImageIndex.VideoFree;
				Channel.ChannelID.m_SID = 0;
				Channel.ChannelID.m_TransponderID = number;
			}
			
			internal ImportEpgChannel Channel;
			internal DateTime StopTime = DateTime.MinValue;
			internal List<EpgEvent> EpgEvents = new List<EpgEvent>();
		}
	}
}
