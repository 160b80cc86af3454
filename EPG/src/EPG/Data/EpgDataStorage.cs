using System;
using System.Collections.Generic;
using BaseTypes;

namespace EPG.Data
{
	/// <summary>
	/// The guide: EpgChannels keyed by channel ID. The storage object itself is the lock that
	/// guards the channels and their event lists; events are raised outside it.
	/// </summary>
	public class EpgDataStorage : IDisposable
	{
		class ChannelIDComparer : IComparer<ChannelID>
		{
			public int Compare(ChannelID x, ChannelID y)
			{
				return x.CompareIDes(y);
			}
		}

		SortedDictionary<ChannelID, EpgChannel> m_Channels = new SortedDictionary<ChannelID, EpgChannel>(new ChannelIDComparer());
		EpgChannel m_CurrentEpgChannel;

		public event EpgDataChangedEventHandler DataChangedEvent;
		public event EpgChannelChangedEventHandler ChannelChangedEvent;

		public EpgDataStorage()
		{
		}

		/// <summary>
		/// The channel the host is showing; setting another one raises ChannelChangedEvent.
		/// </summary>
		public EpgChannel CurrentEpgChannel
		{
			get { return m_CurrentEpgChannel; }
			set
			{
				if (m_CurrentEpgChannel == value)
					return;
				m_CurrentEpgChannel = value;
				EpgChannelChangedEventHandler h = ChannelChangedEvent;
				if (h != null && value != null)
					h(this, new EpgChannelChangedEventArgs() { ChannelID = value.OrigenalChannel.m_ID });
			}
		}

		/// <summary>
		/// Three channels with hour-long programmes around now, for the views' design mode.
		/// </summary>
		public static EpgDataStorage MakeDemo()
		{
			EpgDataStorage s = new EpgDataStorage();
			LanguageID lng = LanguageID.Default();
			DateTime now = CrossPlatformCpp.ChannelTime.UtcNow();
			DateTime start = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0).AddHours(-3);
			for (int c = 1; c <= 3; c++)
			{
				Channel ch = new Channel();
				ch.m_ID.m_TransponderID = (ulong)c;
				ch.m_Caption = "Channel " + c;
				ch.m_ChannelNumber = c;
				EpgChannel ech = new EpgChannel(ch, null);
				for (int i = 0; i < 12; i++)
				{
					EpgEvent ev = new EpgEvent();
					ev.UtcTime = start.AddHours(i);
					ev.Duration = TimeSpan.FromHours(1);
					ev.Strings[lng.UIntValue] = new EpgEventText("Programme " + (i + 1), "Description of programme " + (i + 1) + " on " + ch.m_Caption);
					ech.Events.Add(ev);
				}
				s.m_Channels[ch.m_ID] = ech;
			}
			return s;
		}

		public void GetListCopy(List<EpgChannel> list)
		{
			lock (this)
			{
				list.AddRange(m_Channels.Values);
			}
		}

		public EpgChannel FindGlobal(ChannelID id)
		{
			lock (this)
			{
				EpgChannel ch;
				m_Channels.TryGetValue(id, out ch);
				return ch;
			}
		}

		public int GetTotalChannelsCount()
		{
			lock (this)
			{
				return m_Channels.Count;
			}
		}

		public int GetTotalEventsCount()
		{
			int res = 0;
			lock (this)
			{
				foreach (EpgChannel ch in m_Channels.Values)
					res += ch.Events.Count;
			}
			return res;
		}

		/// <summary>
		/// For each language that texts of the given channels use: the number of programmes with
		/// a text in it.
		/// </summary>
		public Dictionary<uint, int> GetLanguageList(List<EpgChannel> channels)
		{
			Dictionary<uint, int> res = new Dictionary<uint, int>();
			lock (this)
			{
				foreach (EpgChannel ch in channels)
				{
					foreach (EpgEvent ev in ch.Events)
					{
						foreach (uint lng in ev.Strings.Keys)
						{
							int n;
							res.TryGetValue(lng, out n);
							res[lng] = n + 1;
						}
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Makes a Channel for each imported channel (its ID on the empty device) and hands them
		/// back as a group of fakeList, for ImportList.
		/// </summary>
		public ChList.Storage.DevChannelsGroup CreateFakeChListForEpgList(List<ImportEpgChannel> channels, ChList.ChannelList fakeList)
		{
			DeviceID dev = DeviceID.Empty();
			List<Channel> list = new List<Channel>();
			foreach (ImportEpgChannel ich in channels)
			{
				Channel ch = new Channel();
				ch.m_ID = ich.ChannelID;
				ch.m_ID.m_DevID = dev;
				ch.m_Caption = ich.Caption;
				list.Add(ch);
			}
			return new ChList.Storage.DevChannelsGroup(dev.All, fakeList, list);
		}

		/// <summary>
		/// Adds each imported channel, as the channel of the group with its ID on devID, with its
		/// programmes. A channel already in the storage gets the programmes added to its own.
		/// </summary>
		public void ImportList(List<ImportEpgChannel> channels, DeviceID devID, ChList.Storage.DevChannelsGroup group)
		{
			lock (this)
			{
				foreach (ImportEpgChannel ich in channels)
				{
					ChannelID id = ich.ChannelID;
					id.m_DevID = devID;
					Channel ch = group.FindChannel(id);
					if (ch == null)
						continue;
					EpgChannel ech = GetOrAddChannel(ch);
					bool merge = ech.Events.Count > 0;
					ech.Events.AddRange(ich.EpgEvents);
					if (merge)
						ech.Events.Sort(g_ByTime);
				}
			}
		}

		/// <summary>
		/// The guide channel of ch, made empty when there is none yet. Called under the lock.
		/// </summary>
		EpgChannel GetOrAddChannel(Channel ch)
		{
			EpgChannel ech;
			if (!m_Channels.TryGetValue(ch.m_ID, out ech))
			{
				ech = new EpgChannel(ch, null);
				m_Channels[ch.m_ID] = ech;
			}
			return ech;
		}

		static readonly Comparer<EpgEvent> g_ByTime = Comparer<EpgEvent>.Create((x, y) => x.UtcTime.CompareTo(y.UtcTime));

		/// <summary>
		/// Stores a guide event from the stream under the channel of the main channel list it
		/// belongs to (nothing when there is no list or no such channel). An event with the start
		/// time of a stored one replaces it. Has the signature of
		/// BaseEngineCP.StaticProgEngineEvents.OnAddNewEvent.
		/// </summary>
		public void AddNewEventFromEngine(NewEpgEventParams rawID, EpgEvent ev)
		{
			ChList.ChannelList list = ChList.ChannelList._m;
			if (list == null)
				return;
			Channel ch = list.GetChannelForEpgEvent(rawID, false);
			if (ch == null)
				return;
			bool bNew;
			lock (this)
			{
				EpgChannel ech = GetOrAddChannel(ch);
				int index = ech.Events.BinarySearch(ev, g_ByTime);
				bNew = index < 0;
				if (bNew)
					ech.Events.Insert(~index, ev);
				else
					ech.Events[index] = ev;
			}
			EpgDataChangedEventHandler h = DataChangedEvent;
			if (h != null)
				h(this, new EpgDataChangedEventArgs() { ChannelID = ch.m_ID, Event = ev, bIsNewItem = bNew });
		}

		/// <summary>
		/// Drops every channel and programme.
		/// </summary>
		public void Unload()
		{
			lock (this)
			{
				m_Channels.Clear();
				m_CurrentEpgChannel = null;
			}
		}

		public void Dispose()
		{
			Unload();
			DataChangedEvent = null;
			ChannelChangedEvent = null;
		}
	}
}
