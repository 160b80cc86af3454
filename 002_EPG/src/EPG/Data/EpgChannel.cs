using System;
using System.Collections.Generic;
using BaseTypes;

namespace EPG.Data
{
	/// <summary>
	/// A channel of the guide and its programmes. Callers lock the owning EpgDataStorage while
	/// they read Events.
	/// </summary>
	public class EpgChannel
	{
		public Channel OrigenalChannel;
		public EpgEventList Events = new EpgEventList();
		EpgEventList m_ArchiveTimeline;

		/// <summary>
		/// Hours of archive shown for an archive channel that has no guide.
		/// </summary>
		const int ARCHIVE_HOURS = 24;

		public EpgChannel(Channel ch, object param)
		{
			OrigenalChannel = ch;
		}

		/// <summary>
		/// An online channel has an archive and is listed even without a guide.
		/// </summary>
		public static bool IsGoodForArchiveTimeLine(Channel ch)
		{
			return ch.m_TunerType == ETunerTypes.OnlineTV;
		}

		/// <summary>
		/// The programmes; for an archive channel without any, hour-long slots named after the
		/// channel that cover the archive up to the end of the current hour.
		/// </summary>
		public EpgEventList GetEventsOrArchiveTimeline()
		{
			if (Events.Count > 0 || !IsGoodForArchiveTimeLine(OrigenalChannel))
				return Events;
			DateTime now = CrossPlatformCpp.ChannelTime.UtcNow();
			DateTime end = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0, DateTimeKind.Utc).AddHours(1);
			if (m_ArchiveTimeline == null || m_ArchiveTimeline[m_ArchiveTimeline.Count - 1].UtcEndTime != end)
			{
				m_ArchiveTimeline = new EpgEventList();
				LanguageID lng = LanguageID.Default();
				for (DateTime t = end.AddHours(-ARCHIVE_HOURS); t < end; t = t.AddHours(1))
				{
					EpgEvent ev = new EpgEvent();
					ev.UtcTime = t;
					ev.Duration = TimeSpan.FromHours(1);
					ev.Strings[lng.UIntValue] = new EpgEventText(OrigenalChannel.m_Caption, string.Empty);
					m_ArchiveTimeline.Add(ev);
				}
			}
			return m_ArchiveTimeline;
		}

		/// <summary>
		/// Index of the first programme that has not ended at time, or -1 when all have ended.
		/// Reads Events without taking the storage lock.
		/// </summary>
		public int unsafeFindFirstGoodEvent(DateTime time)
		{
			EpgEventList list = GetEventsOrArchiveTimeline();
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].UtcEndTime > time)
					return i;
			}
			return -1;
		}
	}
}
