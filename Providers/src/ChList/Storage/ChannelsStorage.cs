/*
 * Keeps the channel list in memory as one group of channels per device, in a sorted map keyed by
 * the device ID value. The same groups are loaded from and saved to files in a folder. Most
 * queries copy or fetch groups while holding the storage lock and then work on each group under
 * that group's own lock. Import and scan code tags channels Unknow, Lost, Updated or New in
 * stages; later calls such as GetLostedChannels and DeleteLostChannels act on those tags. A
 * one-entry cache for same-name lookups is emptied by every load, unload and save.
 */
using System;
using System.Collections.Generic;
using ChList.File;
using NoPCL;
using BaseTypes;
using ChannelsTreeFormat = BaseTypes.ChannelsTreeFormat;

namespace ChList.Storage
{
	public class ChannelsStorage
	{
		/// <summary>
		/// Folder that LoadAll reads the channel files from; it is set once by the constructor.
		/// </summary>
		public NoPCL.PclFolder CurrentPath { get 
		{ return _CurrentPath; } }
		protected NoPCL.PclFolder _CurrentPath;

		public ChannelsStorage(NoPCL.PclFolder path)
		{
			_CurrentPath = path;
		}

		/// <summary>
		/// Groups keyed by the All value of a device ID, so loops visit devices in ascending ID
		/// order; replaced whole by LoadAll.
		/// </summary>
		private SortedDictionary<uint, DevChannelsGroup> m_DevGroups = new SortedDictionary<uint, DevChannelsGroup>();

		/// <summary>
		/// Looks up the group without taking the storage lock, and returns null for an unknown
		/// device.
		/// </summary>
		internal DevChannelsGroup GetDevGroup(uint devID)
		{
			DevChannelsGroup dcg = null;
			if (!m_DevGroups.TryGetValue(devID, out dcg))
				return null;
			return dcg;
		}

		/// <summary>
		/// Sums the counts of all groups under the storage lock; an empty map gives 0.
		/// </summary>
		public int GetChannelsCount() 
		{
			int res = 0;
			lock (this) {
				foreach (var dcg in m_DevGroups.Values)
				{
					res += dcg.Count;
				}
			}
			return res;
		}

		/// <summary>
		/// Returns true when there are no groups or every group has a count of zero.
		/// </summary>
		public bool IsEmptyList()
		{
			lock (this) {
				foreach (var g in m_DevGroups.Values)
				{
					if (g.Count > 0)
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Unknown devices count as 0 channels.
		/// </summary>
		public int GetChannelsCount(uint devID)
		{
			DevChannelsGroup dcg;
			lock (this) {
				if (!m_DevGroups.TryGetValue(devID, out dcg))
					return 0;
			}
			return dcg.Count;
		}

		/// <summary>
		/// The out values are reset before the lookup, so they are defined even when no group
		/// exists for the old device and false is returned. Otherwise the device group does the
		/// work and fills them.
		/// </summary>
		public bool UpdateChannelIDAfterPmt(ChannelID oldID, Channel new_engine_channel, out bool needUpdateID, out bool needTotalRefresh, out Channel old_current)
		{
			needUpdateID = false;
			needTotalRefresh = false;
			old_current = null;
			DevChannelsGroup dcg;

			lock (this) {
				if (!m_DevGroups.TryGetValue(oldID.m_DevID.All, out dcg))
					return false;
			}
			if (dcg == null)
				return false;

			return dcg.UpdateChannelIDAfterPmt(oldID, new_engine_channel, ref needUpdateID, ref needTotalRefresh, ref old_current);
		}

		/// <summary>
		/// The caller's group is reused when it matches the device of the ID, which spares a map
		/// lookup when several IDs of one device are searched in a row. Otherwise the ref argument
		/// is replaced by the group found, or the method returns null.
		/// </summary>
		internal Channel FindChannel2(ChannelID id, ref DevChannelsGroup dcg)
		{
			if (dcg == null || dcg.DevID != id.m_DevID.All) {
				lock (this) {
					if (!m_DevGroups.TryGetValue(id.m_DevID.All, out dcg))
						return null;
				}
			}

			// The storage lock is released before the group lock is taken, and the same order is
			// kept in most methods here.
			lock (dcg)
			{
				return dcg.FindChannel(id);
			}
		}

		public Channel FindChannel(ChannelID id)
		{
			DevChannelsGroup dcg;
			lock (this) {
				if (!m_DevGroups.TryGetValue(id.m_DevID.All, out dcg))
					return null;
			}

			lock(dcg)
			{
				return dcg.FindChannel(id);
			}
		}

		/// <summary>
		/// The group is chosen by the device of the event's channel ID, and the group itself picks
		/// the channel.
		/// </summary>
		public Channel GetChannelForEpgEvent(NewEpgEventParams p, bool atscMode)
		{
			DevChannelsGroup dcg;
			lock (this) {
				if (!m_DevGroups.TryGetValue(p.ChannelID.m_DevID.All, out dcg))
					return null;
			}

			lock (dcg) {
				return dcg.GetChannelForEpgEvent(p, atscMode);
			}
		}

		/// <summary>
		/// Returns true as soon as any channel of that device matches the provider ID.
		/// </summary>
		public bool IsPressendChannelForProviderID(ShortProviderID id)
		{
			DevChannelsGroup dcg;
			lock (this)
			{
				if (!m_DevGroups.TryGetValue(id.m_DeviceID.All, out dcg))
					return false;
			}

			lock (dcg)
			{
				foreach (Channel ch in dcg._Channels)
				{
					if (id.IsSameProviderID(ch))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The group list is copied under the storage lock so that each group can then be searched
		/// under its own lock only. Within a channel the main URL is checked before its addition
		/// links, and the first channel that matches is returned.
		/// </summary>
		public Channel FindUrlInChannelsAndAdditionsLink(string url)
		{
			List<DevChannelsGroup> list = new List<DevChannelsGroup>();
			lock (this)
			{
				list.AddRange(m_DevGroups.Values);
			}

			foreach (var value in list)
			{
				lock (value)
				{
					foreach (Channel ch in value._Channels)
					{
						if (ch.m_Url == url)
							return ch;

						if (ch.m_AdditionLinks != null)
						{
							foreach (var al in ch.m_AdditionLinks)
							{
								if (al.m_Url == url)
									return ch;
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// A non-empty caption takes precedence and is compared case-insensitively through ToLower;
		/// the number is used only when the caption is null or empty. The first match in device
		/// order and then list order wins.
		/// </summary>
		public virtual Channel FindBy(int number, string caption)
		{
			List<DevChannelsGroup> list = new List<DevChannelsGroup>();
			lock (this)
			{
				list.AddRange(m_DevGroups.Values);
			}

			if (!string.IsNullOrEmpty(caption))
			{
				string test = caption.ToLower();
				foreach (var value in list)
				{
					lock (value)
					{
						foreach (Channel ch in value._Channels)
						{
							if (ch.m_Caption.ToLower() == test)
								return ch;
						}
					}
				}
			}
			else
			{
				foreach (var value in list)
				{
					lock (value)
					{
						foreach (Channel ch in value._Channels)
						{
							if (ch.m_ChannelNumber == number)
								return ch;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Returns an empty list for a null channel or an unknown device, and otherwise lets that
		/// device's group add its channels.
		/// </summary>
		public List<Channel> GetChannelsFromSameTransponder(Channel current)
		{
			var result = new List<Channel>();
			DevChannelsGroup dcg = null;
			if (current != null)
			{
				lock (this)
				{
					m_DevGroups.TryGetValue(current.m_ID.m_DevID.All, out dcg);
				}
			}

			if (dcg != null)
			{
				dcg.GetChannelsFromSameTransponder(current, result);
			}

			return result;
		}

		/// <summary>
		/// Single-entry cache keyed by the last queried channel ID. It keeps a copy of the channels
		/// found, and loading, unloading and saving the list empty it.
		/// </summary>
		private List<Channel> m_AllChannelsWithSameName_Result = null;
		private ChannelID m_AllChannelsWithSameName_LastChannelID;
		/// <summary>
		/// Null input, or a null result list, returns without doing anything.
		/// </summary>
		public void GetAllChannelsWithSameName(Channel originalChannel, List<Channel> result)
		{
			if (originalChannel == null)
				return;
			if (result == null)
				return;

			// A repeat query for the same strict ID copies the cached result. An empty last ID
			// means nothing is cached.
			if (!m_AllChannelsWithSameName_LastChannelID.IsEmpty()
				&& originalChannel.m_ID.CompareIDstrict(m_AllChannelsWithSameName_LastChannelID) == 0)
			{
				result.AddRange(m_AllChannelsWithSameName_Result);
				return;
			}

			string callsign = originalChannel.m_Caption.ToLower();
			ChannelID id = originalChannel.m_ID;
			// New matches are appended after whatever the caller already put in result, so the
			// cache keeps only that tail. For example, with 2 items present and 3 found,
			// GetRange(2, 3) is stored.
			int first = result.Count;

			List<DevChannelsGroup> gList = new List<DevChannelsGroup>();
			lock (this)
			{
				gList.AddRange(m_DevGroups.Values);
			}

			foreach (var value in gList)
			{
				lock (value)
				{
					foreach (Channel ch in value._Channels)
					{
						// Channels with the same lower-cased caption are kept unless CompareIDes
						// reports them equal to the original ID.
						if (ch.m_Caption.ToLower() == callsign && ch.m_ID.CompareIDes(id) != 0)
							result.Add(ch);
					}
				}
			}

			m_AllChannelsWithSameName_LastChannelID = id;
			m_AllChannelsWithSameName_Result = result.GetRange(first, result.Count - first);
		}

		/// <summary>
		/// Builds a new list for the given sub-list type. A type not handled by the switch gives an
		/// empty list.
		/// </summary>
		public virtual List<Channel> GetSubChannelListProc(ChannelsTreeFormat.ESubListType type, Channel transponder_current, List<string> folders)
		{
			var result = new List<Channel>();

			switch(type){
				// Returns every channel of the device of the given channel, or nothing when that
				// channel is null or its device has no group.
				case ChannelsTreeFormat.ESubListType.ForDeviceID:
					
					DevChannelsGroup dcg = null;
					if (transponder_current != null)
					{
						lock (this)
						{
							m_DevGroups.TryGetValue(transponder_current.m_ID.m_DevID.All, out dcg);
						}
					}

					if (dcg != null)
					{
						lock (dcg)
						{
							result.AddRange(dcg._Channels);
						}
					}

					break;

				// Keeps only channels whose type is not Other.
				case ChannelsTreeFormat.ESubListType.RadioAndTV:

					List<DevChannelsGroup> dcgList = new List<DevChannelsGroup>();
					lock (this)
					{
						dcgList.AddRange(m_DevGroups.Values);
					}

					foreach (var gr in dcgList)
					{
						lock(gr)
						{
							foreach(var ch in gr._Channels)
							{
								if (ch.GetChannelType() != EChannelType.Other)
									result.Add(ch);
							}
						}
					} /* foreach */

					break;

				case ChannelsTreeFormat.ESubListType.All:

					List<DevChannelsGroup> dcgList2 = new List<DevChannelsGroup>();
					lock (this)
					{
						dcgList2.AddRange(m_DevGroups.Values);
					}

					foreach (var gr in dcgList2)
					{
						lock (gr)
						{
							result.AddRange(gr._Channels);
						}
					} /* foreach */

					break;

				// Reuses GetChannelsFromSameTransponder, which has its own null and unknown-device
				// handling.
				case ChannelsTreeFormat.ESubListType.Transponder:
					result.AddRange(GetChannelsFromSameTransponder(transponder_current));
					break;
			} /* switch */

			return result;
		} /* GetSubChannelListProc() */

		/// <summary>
		/// Clears each group before dropping it from the map, and empties the same-name cache, all
		/// under the storage lock.
		/// </summary>
		public virtual void Unload()
		{
			lock (this)
			{
				m_AllChannelsWithSameName_LastChannelID = new ChannelID();
				foreach (var g in m_DevGroups.Values) {
					g.Clear();
				}
				m_DevGroups.Clear();
			}
		}

		/// <summary>
		/// A null DevIDList saves every group. A non-null list, even an empty one, saves only the
		/// listed devices that exist.
		/// </summary>
		public virtual void Save(SaveParameters saveParams)
		{
			List<DevChannelsGroup> groups = new List<DevChannelsGroup>();
			List<uint> keys = new List<uint>();

			lock (this)
			{
				m_AllChannelsWithSameName_LastChannelID = new ChannelID();
				keys.AddRange(m_DevGroups.Keys);

				if (saveParams.DevIDList == null)
					groups.AddRange(m_DevGroups.Values);
				else
				{
					foreach (var item in saveParams.DevIDList)
					{
						DevChannelsGroup dcg;
						if (m_DevGroups.TryGetValue(item, out dcg))
							groups.Add(dcg);
					} /* foreach */
				} /* if */

				// Empty groups leave the map while the lock is held, so no lookup finds them
				// during the file work below.
				foreach (var g in groups)
					if (g.Count == 0)
						m_DevGroups.Remove(g.DevID);
			}

			foreach (var g in groups)
			{
				lock (g)
				{
					// An empty group has its files deleted instead of written.
					if (g.Count == 0)
					{
						g.DeleteFiles();
						continue;
					}
					g.Save(saveParams.bIncludeExt);
				} /* lock */
			} /* foreach */

		}

		/// <summary>
		/// One of two file layouts is read into a fresh map, which then replaces the current groups
		/// in a single step under the lock.
		/// </summary>
		public void LoadAll(out bool needSaveAfterOldFormat, ProvidersEngine.IInitProgress ip)
		{
			SortedDictionary<uint, DevChannelsGroup> groups = new SortedDictionary<uint, DevChannelsGroup>();
			needSaveAfterOldFormat = false;

			// A single Channels.dat file is the older layout. Its channels are split into groups
			// by device, and needSaveAfterOldFormat asks the caller to write the newer per-device
			// files.
			if (_CurrentPath.OpenFileInfo("Channels.dat").IsExists())
			{
				ChannelList.g_Log.WriteLine("loading Channels.dat!");
				needSaveAfterOldFormat = true;
				List<Channel> _channels = ChannelsReader.Load(_CurrentPath.OpenFileInfo("Channels.dat"));

				if (_channels != null)
				{
					// This temporary group with device 0 is used only to sort the channels and
					// save their extra data before they are distributed.
					DevChannelsGroup dg = new DevChannelsGroup(0, this, _channels);
					dg._Channels = _channels;
					dg.Sort();
					dg.SaveExtData();

					foreach (var ch in _channels)
					{
						DevChannelsGroup group;
						if (!groups.TryGetValue(ch.m_ID.m_DevID.All, out group))
						{
							group = new DevChannelsGroup(ch.m_ID.m_DevID.All, this);
							groups[ch.m_ID.m_DevID.All] = group;
						}

						group._Channels.Add(ch);
					}
				}

				// The old-layout files are deleted one by one, and a failure on one of them does
				// not stop the others.
				foreach (var item in new string[]{"AdditionLinks.dat", "Channels.dat", "ChannelsDescriptions.dat", "ChIconsRelations.dat", "XmlTvRelations.dat"})
				{
					try
					{
						PclFile fi = _CurrentPath.OpenFileInfo(item);
						if (fi.IsExists())
							fi.DeleteFile();
					}
					catch {}
				}
			}
			else
			{
				// Each file that matches the pattern loads into one group. A file that fails to
				// load has its group's files deleted and is skipped.
				string[] list = _CurrentPath.GetShortFileNames("Channels-*--.dat");
				int stepCount = 0;
				int iPers = 0;
				// Progress is reported in exactly three steps whenever ip is given. For example,
				// with 9 files cnt1Pers is 3 and steps fire after files 3, 6 and 9; with 2 files
				// cnt1Pers is 0, so the loop below supplies all three.
				int cnt1Pers = list.Length / 3;

				foreach (var name in list)
				{
					DevChannelsGroup dcg = new DevChannelsGroup(0, this);
					if (dcg.Load2(name))
					{
						groups[dcg.DevID] = dcg;
					}
					else
					{
						ChannelList.g_Log.WriteLine("load channels error! " + name);

						dcg.DeleteFiles();
						ChannelList.g_Log.WriteLine("Delete!");
					}

					stepCount++;
					if (ip != null && cnt1Pers > 0 && stepCount / cnt1Pers > iPers && iPers < 3)
					{
						ChannelList.g_Log.WriteLine(".");
						iPers++;
						ip.InitProgress_AfterStep();
					}
				}

				if (ip != null)
				{
					while (iPers < 3)
					{
						iPers++;
						ip.InitProgress_AfterStep();
					}
				}
			} /* if */

			lock (this)
			{
				m_AllChannelsWithSameName_LastChannelID = new ChannelID();
				m_DevGroups.Clear();
				m_DevGroups = groups;
			}
		} /* LoadAll() */

		/// <summary>
		/// Returns false when the channel's device has no group; otherwise the group saves the
		/// channel and the result is true. The same-name cache is emptied either way.
		/// </summary>
		protected bool TryQuickChannelSave(Channel ch, bool includeExtFields)
		{
			DevChannelsGroup dcg = null;

			lock (this) {
				m_AllChannelsWithSameName_LastChannelID = new ChannelID();
				if (!m_DevGroups.TryGetValue(ch.m_ID.m_DevID.All, out dcg))
					return false;
			}
			dcg.TryQuickChannelSave(ch, includeExtFields);
			return true;
		}

		/// <summary>
		/// An empty device ID saves extra data for every group. An unknown device saves nothing.
		/// </summary>
		public void SaveExtData(DeviceID devIDorEmpty)
		{
			List<DevChannelsGroup> groups = new List<DevChannelsGroup>();

			lock (this) {
				if (devIDorEmpty.IsEmpty())
				{
					groups.AddRange(m_DevGroups.Values);
				}
				else
				{
					DevChannelsGroup go;
					if (!m_DevGroups.TryGetValue(devIDorEmpty.All, out go))
						return;
					groups.Add(go);
				} /* if */
			} /* lock */


			foreach (var g in groups)
			{
				g.SaveExtData();
			} /* foreach */
		} /* SaveExtData() */

		/// <summary>
		/// Fills the scan points, device list and channel numbering of the import parameters before
		/// the import runs.
		/// </summary>
		public void UpdateParamsBeforeImport(ImportChannelsParams _params)
		{
			// Without a provider, one scan point is made per distinct provider ID among the
			// channels; with a provider, its single ID is used.
			if (_params.Provider == null)
			{
				foreach (Channel ch in _params.Channels)
				{
					ShortProviderID id = new ShortProviderID(ch);
					bool isNewPoint = true;
					for (int i = 0; i < _params.m_ScanPoints.Count; ++i)
					{
						if (_params.m_ScanPoints[i].IsSameProviderID(id))
						{
							isNewPoint = false;
							break;
						}
					}
					if (isNewPoint)
						_params.m_ScanPoints.Add(id);
				} /* foreach */
			}
			else
			{
				_params.m_ScanPoints.Add(_params.Provider.GetShortProviderID());
			} /* if */

			// Each device ID is added once, whatever the number of scan points on it.
			foreach (ShortProviderID id in _params.m_ScanPoints)
			{
				if (_params.m_DevIDList.IndexOf(id.m_DeviceID.All) < 0)
					_params.m_DevIDList.Add(id.m_DeviceID.All);
			}

			bool hasSourceIndexes = false;
			foreach (Channel ch in _params.Channels)
			{
				// Any positive source index means the list already carries its own order.
				// Otherwise channels are numbered 0, 1, 2… in list order.
				if (ch.m_IndexInSourceList > 0)
					hasSourceIndexes = true;

				// The original number is taken from the current one only when it is unset and the
				// value fits a ushort, from 1 to 65535.
				if (ch.m_OrigenalChannelNumber == 0 && ch.m_ChannelNumber > 0 && ch.m_ChannelNumber <= 65535)
					ch.m_OrigenalChannelNumber = (ushort)ch.m_ChannelNumber;
			}

			if (!hasSourceIndexes)
			{
				for (int i = 0; i < _params.Channels.Count; ++i)
					_params.Channels[i].m_IndexInSourceList = i;
			}
		} /* UpdateParamsBeforeImport() */

		/// <summary>
		/// Scan points whose device has no group are skipped.
		/// </summary>
		public virtual void RemoveScanPointsFromBase(List<ShortProviderID> scanPointList)
		{
			foreach (ShortProviderID id in scanPointList)
			{
				DevChannelsGroup dcg = null;

				lock (this) {
					if (!m_DevGroups.TryGetValue(id.m_DeviceID.All, out dcg))
						continue;
				}

				if (dcg != null)
				lock (dcg)
				{
					foreach (Channel ch in dcg._Channels)
					{
						// Channels of the device that belong to none of the scan points are reset
						// to Unknow and those of the given provider are tagged Lost, so a later
						// scan point on the same device keeps the tags set by an earlier one.
						if (!scanPointList.Exists(p => p.IsSameProviderID(ch)))
							ch.m_ScannerTag = Channel.EScannerTag.Unknow;
						if (id.IsSameProviderID(ch))
							ch.m_ScannerTag = Channel.EScannerTag.Lost;
					}
				}
			}
		} /* RemoveScanPointsFromBase() */

		/// <summary>
		/// First every channel of the device is reset to Unknow, then the ones in removedChannels
		/// that are found by ID are tagged Lost. Returns false for an unknown device.
		/// </summary>
		protected bool RemoveChannelsFromBaseHelper(uint devID, List<Channel> removedChannels)
		{
			DevChannelsGroup dcg;
			lock (this) {
				if (!m_DevGroups.TryGetValue(devID, out dcg))
					return false;
			}

			lock (dcg) {
				foreach (Channel ch in dcg._Channels)
					ch.m_ScannerTag = Channel.EScannerTag.Unknow;

				foreach (Channel ch in removedChannels)
				{
					Channel remember = dcg.FindChannel(ch.m_ID);
					if (remember != null)
						remember.m_ScannerTag = Channel.EScannerTag.Lost;
				} /* foreach */
			} /* lock */
			return true;
		} /* RemoveChannelsFromBaseHelper() */

		/// <summary>
		/// Zeroes the usage counter of every channel and saves only the devices where a counter
		/// changed. When nothing changed the list is empty, so Save writes no group.
		/// </summary>
		public virtual void ClearMostPopular()
		{
			SaveParameters sp = new SaveParameters();
			sp.bIncludeTrees = true;
			lock (this)
			{
				foreach (var g2 in m_DevGroups.Values)
				{
					bool dchg = false;
					foreach (var ch in g2._Channels)
					{
						if (ch.m_ChCounter > 0)
						{
							ch.m_ChCounter = 0;
							dchg = true;
						}
					}
					if (dchg)
						sp.DevIDList.Add(g2.DevID);
				}
				// Save takes the storage lock again; this works because the lock is re-entrant for
				// the same thread.
				Save(sp);
			}
		} /* ClearMostPopular() */

		/// <summary>
		/// Groups whose device is not among the providers have all their channels tagged Lost and
		/// their device ID added to removeDevIDList. Returns the number of such channels, and no
		/// group is removed here.
		/// </summary>
		protected int RemoveChannelsWithoutProvidersHelper(IList<uint> devIDofProviders, List<uint> removeDevIDList)
		{
			int removed = 0;

			lock (this)
			{
				foreach (var dcg in m_DevGroups.Values)
				{
					lock (dcg)
					{
						if (devIDofProviders.IndexOf(dcg.DevID) < 0)
						{
							removeDevIDList.Add(dcg.DevID);
							removed += dcg.Count;
							foreach (var ch in dcg._Channels)
							{
								ch.m_ScannerTag = Channel.EScannerTag.Lost;
							}
						}
					}
				} /* foreach */
			}
			return removed;
		} /* RemoveChannelsWithoutProvidersHelper() */

		/// <summary>
		/// Applies changes in channel properties, moves channels whose device ID changed
		/// to their new device group, and saves the affected groups.
		/// </summary>
		public void UpdateAnyChangesInChannelProperties(List<Channel> chList, List<ChannelID> oldIDs)
		{
			SaveParameters sp = new SaveParameters();
			sp.bIncludeExt = true;

			// Later entries with the same strict ID are dropped from both parallel lists, and j--
			// re-checks the shifted slot. For example, IDs A, B, A leave A, B.
			for (int i = 0; i < chList.Count; ++i)
			{
				for (int j = i + 1; j < chList.Count; ++j)
				{
					if (chList[i].m_ID.CompareIDstrict(chList[j].m_ID) == 0)
					{
						oldIDs.RemoveAt(j);
						chList.RemoveAt(j--);
					}
				}
			}			

			List<uint> sortDevIDs = new List<uint>();
			lock (this)
			{
				for (int i = 0; i < chList.Count; ++i)
				{
					// chList and oldIDs are matched by index, so they must stay the same length.
					uint oldDevID = oldIDs[i].m_DevID.All;
					uint newDevID = chList[i].m_ID.m_DevID.All;

					if (newDevID != oldDevID)
					{
						// The old device is saved as well, so that its files no longer hold the
						// channel that moved away.
						if (sp.DevIDList.IndexOf(oldDevID) < 0)
							sp.DevIDList.Add(oldDevID);

						DevChannelsGroup dcgOld;
						if (!m_DevGroups.TryGetValue(oldDevID, out dcgOld))
						{
							ChannelList.g_Log.WriteLine("UpdateAnyChangesInChannelProperties error!");
							continue;
						}

						DevChannelsGroup dcgNew;
						if (!m_DevGroups.TryGetValue(newDevID, out dcgNew))
						{
							dcgNew = new DevChannelsGroup(newDevID, this);
							m_DevGroups.Add(newDevID, dcgNew);
						}

						lock (dcgOld)
						{
							// The channel is found by reference first, then by its old ID, then by
							// its new ID. If none of these finds it, the move is only logged and
							// the channel is still added to the new group.
							int index = dcgOld._Channels.IndexOf(chList[i]);
							if (index < 0) 
							{
								ChannelID searchID = oldIDs[i];
								foreach (var ch in dcgOld._Channels) 
								{
									if (ch.m_ID.CompareIDstrict(searchID) == 0)
									{
										index = dcgOld._Channels.IndexOf(ch); 
										break;
									}
								}
							}
							if (index < 0) 
							{
								ChannelID searchID = chList[i].m_ID;
								foreach (var ch in dcgOld._Channels) 
								{
									if (ch.m_ID.CompareIDstrict(searchID) == 0)
									{
										index = dcgOld._Channels.IndexOf(ch); 
										break;
									}
								}
							}
							if (index < 0)
								ChannelList.g_Log.WriteLine("UpdateAnyChangesInChannelProperties error2!");
							else
								dcgOld._Channels.RemoveAt(index);
						}

						lock (dcgNew)
						{
							dcgNew._Channels.Add(chList[i]);
						}
					}

					// Each device that receives or keeps a changed channel is saved and re-sorted
					// once, also when it reached the save list as the old device of a move.
					if (sp.DevIDList.IndexOf(newDevID) < 0)
						sp.DevIDList.Add(newDevID);

					if (sortDevIDs.IndexOf(newDevID) < 0)
						sortDevIDs.Add(newDevID);
				} /* foreach */

				foreach (var devID in sortDevIDs)
				{
					DevChannelsGroup dcgNew;
					if (m_DevGroups.TryGetValue(devID, out dcgNew))
					{
						lock (dcgNew)
						{
							dcgNew.Sort();
						}
					}
				} /* foreach */
				
				// Sorting and saving happen while the storage lock is still held, so no other
				// storage call sees the groups half updated.
				Save(sp);
			} /* lock */
		} /* UpdateAnyChangesInChannelProperties() */

		/// <summary>
		/// Merges scanned or imported channels into the existing ones of the scan points' devices
		/// and fills the caller's lists with the results.
		/// </summary>
		protected void UpdateChannels4(ImportChannelsParams _params, List<Channel> addarray, List<Channel> undelete_list, SortedChannelList old_list, bool isImport)
		{
			foreach (ShortProviderID id in _params.m_ScanPoints)
			{
				DevChannelsGroup dcg = null;
				lock (this) {
					if (!m_DevGroups.TryGetValue(id.m_DeviceID.All, out dcg))
						continue;
				}

				if (dcg != null)
				lock (dcg)
				{
					foreach (Channel ch in dcg._Channels)
					{
						// A channel of another scan point on the device keeps the tag its own
						// pass gives it.
						if (!_params.m_ScanPoints.Exists(p => p.IsSameProviderID(ch)))
							ch.m_ScannerTag = Channel.EScannerTag.Unknow;
						if (id.IsSameProviderID(ch))
						{
							// Channels of this scan point are gathered as candidates and tagged
							// Lost until a scanned channel matches them.
							old_list.Channels.Add(ch);
							ch.m_ScannerTag = Channel.EScannerTag.Lost;
						}
					}
				}
			} /* foreach */

			old_list.Sort();
			foreach (Channel ch in _params.Channels)
			{
				ch.m_ScannerTag = Channel.EScannerTag.Unknow;
			}

			foreach (Channel src in _params.Channels)
			{
				// A match keeps the existing channel object and refreshes it. Candidates that
				// nothing matches stay Lost.
				Channel update = old_list.FindAndRemoveChannelForUpdate(src.m_ID);
				if (update != null)
				{
					// When both names are non-empty and different, the old channel is also handed
					// back in undelete_list.
					if (update.m_Caption != src.m_Caption
						&& !Channel.IsEmptyName(update.m_Caption)
						&& !Channel.IsEmptyName(src.m_Caption))
					{
						undelete_list.Add(update);
					}

					update.UpdateParametersFromScannedChannel(src, isImport);
					if (!update.IsUserChangedFlag(EUserChangedFlags.Caption))
						update.m_Caption = src.m_Caption;

					update.m_ScannerTag = Channel.EScannerTag.Updated;
					src.m_ScannerTag = Channel.EScannerTag.Updated;
				}
				else
				{
					// Unmatched channels are tagged New and go to addarray for the caller to add.
					src.m_ScannerTag = Channel.EScannerTag.New;
					src.SetFlag(EChFlags.LostedExtFieldsInEngine, false);
					addarray.Add(src);
				} /* if */
			} /* foreach */
			
		} /* UpdateChannels4() */

		/// <summary>
		/// Collects the Lost channels of the listed devices, in device-list order, and skips
		/// unknown devices.
		/// </summary>
		protected List<Channel> GetLostedChannels(List<uint> devIDlist)
		{
			List<Channel> list = new List<Channel>();
			foreach (var devID in devIDlist)
			{
				DevChannelsGroup dcg = null;

				lock (this) {
					if (!m_DevGroups.TryGetValue(devID, out dcg))
						continue;
				}

				if (dcg != null)
				lock (dcg)
				{
					foreach (var ch in dcg._Channels)
					{
						if (ch.m_ScannerTag == Channel.EScannerTag.Lost)
							list.Add(ch);
					}
				} /* lock */
			}
			return list;
		} /* GetLostedChannels() */

		public virtual int DeleteLostChannels(List<uint> devIDlist)
		{
			int removed = 0;
			foreach (var devID in devIDlist)
			{
				DevChannelsGroup dcg = null;

				lock (this) {
					if (!m_DevGroups.TryGetValue(devID, out dcg))
						continue;
				}

				if (dcg != null)
				lock (dcg)
				{
					// RemoveAt(i--) makes the next pass check the item that shifted into slot i.
					// For example, two Lost channels next to each other are both removed.
					for (int i = 0; i < dcg._Channels.Count; ++i)
					{
						if (dcg._Channels[i].m_ScannerTag == Channel.EScannerTag.Lost)
						{
							removed++;
							dcg._Channels.RemoveAt(i--);
						}
					} /* for */
				} /* if */
			} /* foreach */
			return removed;
		} /* DeleteLostChannels() */

		protected virtual void ApendNewList(List<Channel> channels, List<ShortProviderID> scan_points)
		{
			// Import time is counted in seconds since 2000-01-01 UTC and truncated to int.
			int curtime = (int)(DateTime.UtcNow - (new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc))).TotalSeconds;

			List<uint> devIDitems = new List<uint>();
			// Each device is handled once, even when several scan points share it.
			foreach (ShortProviderID item in scan_points)
			{
				if (devIDitems.IndexOf(item.m_DeviceID.All) < 0)
					devIDitems.Add(item.m_DeviceID.All);
			}

			foreach (uint devID in devIDitems)
			{
				DevChannelsGroup dcg = null;
				lock (this) {
					// A group is created for a device that has none yet.
					if (!m_DevGroups.TryGetValue(devID, out dcg))
					{
						dcg = new DevChannelsGroup(devID, this);
						m_DevGroups.Add(devID, dcg);
					}
				}

				List<Channel> _ch = new List<Channel>();
				foreach (Channel ch in channels)
				{
					// Every channel in the list gets the time stamp, but only those of this device
					// are passed to its group.
					ch.m_ImportTime = curtime;
					if (ch.m_ID.m_DevID.All == devID)
						_ch.Add(ch);
				}

				lock (dcg)
				{
					dcg.ApendNewList(_ch);

				} /* lock */
			} /* foreach */

		} /* ApendNewList() */

		public virtual void OnLogoUpdate(ChannelID id, object tag, string fnameOrNull)
		{
		}

		/// <summary>
		/// Groups that report a change have their device added to sp, for the caller to save.
		/// </summary>
		public virtual void ApplyChNumberStrategy(ChListOptions.EChNumberStrategy st, SaveParameters sp)
		{
			lock (this)
			{
				foreach (var dcg in m_DevGroups.Values)
				{
					if (dcg.ApplyChNumberStrategy(st))
						sp.DevIDList.Add(dcg.DevID);
				}
			}
		} /* ApplyChNumberStrategy() */

		/// <summary>
		/// Clears the cached logo file name of every channel, holding the storage lock and then
		/// each group lock.
		/// </summary>
		public void ResetLogoCache() 
		{
			lock (this)
			foreach (var dcg in m_DevGroups.Values) 
			{
				lock (dcg)
				foreach (var ch in dcg.Channels) 
				{
					ch.m_LogoFileNameCache = null;
				}
			}
		}
	} /* ChannelsStorage */
}
