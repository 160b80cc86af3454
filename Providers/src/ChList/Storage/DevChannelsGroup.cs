using System;
using System.Collections.Generic;
using BaseTypes;
using ChList.File;
using NoPCL;

namespace ChList.Storage
{
    /// <summary>
    /// The channels of one device, kept sorted by ID and stored in the channels folder as
    /// "Channels-DDDDDDDD--.dat" (D: device ID in hex; a "DevID=" line, then one line per
    /// channel) with their addition links in "Channels-DDDDDDDD--.ext". ChannelsStorage locks the
    /// group around the calls that read or change its list.
    /// </summary>
    public class DevChannelsGroup
    {
        private ChannelsStorage m_Owner;
        private string m_LoadedFileName;

        public List<Channel> _Channels;

        public DevChannelsGroup(uint devID, ChannelsStorage owner)
            : this(devID, owner, new List<Channel>())
        {
        }

        public DevChannelsGroup(uint devID, ChannelsStorage owner, List<Channel> channels)
        {
            DevID = devID;
            m_Owner = owner;
            _Channels = channels;
        }

        public uint DevID { get; private set; }

        public int Count { get { return _Channels.Count; } }

        public List<Channel> Channels { get { return _Channels; } }

        private static string FileName(uint devID, string ext)
        {
            return string.Format("Channels-{0:X8}--.{1}", devID, ext);
        }

        private PclFile OpenFile(string ext)
        {
            return m_Owner.CurrentPath.OpenFileInfo(FileName(DevID, ext));
        }

        /// <summary>
        /// After the engine read the stream's PMT: the channel stored under oldID takes the
        /// engine's ID and parameters. oldCurrent gets the stored channel.
        /// </summary>
        public bool UpdateChannelIDAfterPmt(ChannelID oldID, Channel newEngineChannel, ref bool needUpdateID, ref bool needTotalRefresh, ref Channel oldCurrent)
        {
            lock (this)
            {
                Channel ch = FindChannel(oldID);
                if (ch == null)
                    return false;
                oldCurrent = ch;
                if (ch.m_ID.CompareIDstrict(newEngineChannel.m_ID) != 0)
                {
                    ch.m_ID = newEngineChannel.m_ID;
                    needUpdateID = true;
                    needTotalRefresh = true;
                    Sort();
                }
                ch.UpdateParametersFromScannedChannel(newEngineChannel, false);
                Save(false);
                return true;
            }
        }

        public Channel FindChannel(ChannelID id)
        {
            foreach (Channel ch in _Channels)
            {
                if (ch.m_ID.CompareIDstrict(id) == 0)
                    return ch;
            }
            return null;
        }

        /// <summary>
        /// The channel an event of the stream's guide belongs to. ATSC guides name the channel by
        /// its program number only, so then the SID alone decides.
        /// </summary>
        public Channel GetChannelForEpgEvent(NewEpgEventParams p, bool atscMode)
        {
            if (!atscMode)
                return FindChannel(p.ChannelID);
            foreach (Channel ch in _Channels)
            {
                if (ch.m_ID.m_SID == p.ChannelID.m_SID)
                    return ch;
            }
            return null;
        }

        public void GetChannelsFromSameTransponder(Channel current, List<Channel> result)
        {
            lock (this)
            {
                foreach (Channel ch in _Channels)
                {
                    if (ch.m_ID.m_TransponderID == current.m_ID.m_TransponderID)
                        result.Add(ch);
                }
            }
        }

        public void Clear()
        {
            _Channels.Clear();
        }

        public void DeleteFiles()
        {
            foreach (PclFile f in new PclFile[] { m_LoadedFileName != null ? m_Owner.CurrentPath.OpenFileInfo(m_LoadedFileName) : OpenFile("dat"), OpenFile("ext") })
            {
                if (f.IsExists())
                    f.DeleteFile();
            }
        }

        public void Save(bool includeExt)
        {
            string[] lines = new string[_Channels.Count + 1];
            lines[0] = string.Format("DevID={0:X8}", DevID);
            for (int i = 0; i < _Channels.Count; ++i)
                lines[i + 1] = ChannelsReader.ChannelToLine(_Channels[i]);
            OpenFile("dat").WriteAllLinesDef(lines);
            if (includeExt)
                SaveExtData();
        }

        public void Sort()
        {
            _Channels.Sort((a, b) => a.m_ID.CompareIDstrict(b.m_ID));
        }

        /// <summary>
        /// Writes the addition links, one file per device of the channels held (a group holds
        /// one device, except the temporary group of an old-format list).
        /// </summary>
        public void SaveExtData()
        {
            SortedDictionary<uint, List<Channel>> byDev = new SortedDictionary<uint, List<Channel>>();
            List<Channel> own;
            lock (this)
            {
                byDev[DevID] = new List<Channel>();
                foreach (Channel ch in _Channels)
                {
                    if (!byDev.TryGetValue(ch.m_ID.m_DevID.All, out own))
                        byDev[ch.m_ID.m_DevID.All] = own = new List<Channel>();
                    own.Add(ch);
                }
            }
            foreach (var kv in byDev)
                ChannelsReader.WriteExt(m_Owner.CurrentPath.OpenFileInfo(FileName(kv.Key, "ext")), kv.Value);
        }

        /// <summary>
        /// Reads a group file; the device ID comes from the file. False when it cannot be read.
        /// </summary>
        public bool Load2(string shortFileName)
        {
            m_LoadedFileName = shortFileName;
            try
            {
                List<string> lines = ChannelsReader.ReadAllLines(m_Owner.CurrentPath.OpenFileInfo(shortFileName));
                if (lines == null || lines.Count == 0 || !lines[0].StartsWith("DevID="))
                    return false;
                DevID = uint.Parse(lines[0].Substring(6), System.Globalization.NumberStyles.HexNumber);
                List<Channel> list = new List<Channel>();
                for (int i = 1; i < lines.Count; ++i)
                {
                    if (lines[i].Length > 0)
                        list.Add(ChannelsReader.ChannelFromLine(lines[i]));
                }
                ChannelsReader.ReadExt(OpenFile("ext"), list);
                _Channels = list;
                return true;
            }
            catch (Exception e)
            {
                ChannelList.g_Log.WriteLine("Load2 " + shortFileName + ": " + e.Message);
                return false;
            }
        }

        public void TryQuickChannelSave(Channel ch, bool includeExtFields)
        {
            lock (this)
            {
                Save(includeExtFields);
            }
        }

        public void ApendNewList(List<Channel> channels)
        {
            _Channels.AddRange(channels);
            Sort();
        }

        /// <summary>
        /// Force: when any TV/radio channel lacks a source number, TV and radio channels are
        /// numbered 1, 2, 3... in list order; otherwise each takes its source number. Numbers the
        /// user set stay. True when a number changed.
        /// </summary>
        public bool ApplyChNumberStrategy(ChList.ChListOptions.EChNumberStrategy st)
        {
            if (st != ChListOptions.EChNumberStrategy.Force)
                return false;
            bool changed = false;
            lock (this)
            {
                bool sequential = _Channels.Exists(ch => ch.m_OrigenalChannelNumber == 0 && ch.GetChannelType() != EChannelType.Other);
                int curN = 1;
                foreach (Channel ch in _Channels)
                {
                    if (ch.IsUserChangedFlag(EUserChangedFlags.Number))
                        continue;
                    int n = ch.m_OrigenalChannelNumber;
                    if (sequential)
                    {
                        if (ch.GetChannelType() == EChannelType.Other)
                            continue;
                        n = curN++;
                    }
                    changed |= ch.m_ChannelNumber != n;
                    ch.m_ChannelNumber = n;
                }
            }
            return changed;
        }
    }
}
