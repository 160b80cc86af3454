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
		/// The programmes. No back end of this program has an archive to fill a timeline with.
		/// </summary>
		public EpgEventList GetEventsOrArchiveTimeline()
		{
			return Events;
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
