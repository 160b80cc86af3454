/*
 * Acts as the process-wide access point, through the static _m instance, to the transponder and
 * playlist catalogues kept by a TransponderList subclass. For each tuner family it loads the
 * ListInfo entries lazily on first access and caches them under the _cs lock until Refresh drops
 * every cache. Lookup methods map between captions, ids and satellite positions for settings
 * screens. Path, load, save and m3u file calls pass straight through to the TransponderList.
 */
using System.Collections.Generic;
using Providers.Satellite;
using Tools;
using NoPCL;

namespace Providers.Satellite.TranspondersBase
{
    public class MuxTablesManager
    {
        /// <summary>
        /// Single shared instance that other classes reach directly, e.g. M3uFormatMuxTables.
        /// </summary>
        public static MuxTablesManager _m = new MuxTablesManager();
        TransponderList m_TransponderList = new MeldaTraTransponderList();

        /// <summary>
        /// Supplies the application root from PEMain.st.InitParameters and integer parsing through
        /// MyStrings.SafeToInt.
        /// </summary>
        class MeldaTraTransponderList : TransponderList
        {
            protected NoPCL.PclFolder GetRootPath()
            {
                return PEMain.st.InitParameters.ApplicationRootPath;
            }

            protected int SafeToInt(string s)
            {
                return MyStrings.SafeToInt(s);
            }
        }

        /// <summary>
        /// Boxed object used only as the lock around the cached lists.
        /// </summary>
        object _cs = 1;

        /// <summary>
        /// Satellite list - get on demand
        /// </summary>
        List<ListInfo> m_SatInfoListInst;
        List<ListInfo> m_SatInfoList
        {
            get
            {
                return GetTrListHelper(ref m_SatInfoListInst, BaseTypes.ETunerTypes.DVB_S);
            }
        }

        List<ListInfo> m_CabInfoListInst;
        List<ListInfo> m_CabInfoList
        {
            get
            {
                return GetTrListHelper(ref m_CabInfoListInst, BaseTypes.ETunerTypes.DVB_C);
            }
        }

        List<ListInfo> m_TerInfoListInst;
        List<ListInfo> m_TerInfoList
        {
            get
            {
                return GetTrListHelper(ref m_TerInfoListInst, BaseTypes.ETunerTypes.DVB_T);
            }
        }

        List<ListInfo> m_IPTVInfoListInst;
        List<ListInfo> m_IPTVInfoList
        {
            get
            {
                return GetTrListHelper(ref m_IPTVInfoListInst, BaseTypes.ETunerTypes.IPTV);
            }
        }

        List<ListInfo> m_ATSCInfoListInst;
        List<ListInfo> m_ATSCInfoList
        {
            get
            {
                return GetTrListHelper(ref m_ATSCInfoListInst, BaseTypes.ETunerTypes.ATSC);
            }
        }

        List<ListInfo> m_AnalogTVInfoListInst;
        List<ListInfo> m_AnalogTVInfoList
        {
            get
            {
                return GetTrListHelper(ref m_AnalogTVInfoListInst, BaseTypes.ETunerTypes.AnalogTV);
            }
        }

        /// <summary>
        /// Takes the backing field by ref so the first call stores the new list into it. Loading
        /// runs inside the lock, so concurrent first callers wait and then share one list.
        /// </summary>
        List<ListInfo> GetTrListHelper(ref List<ListInfo> list, BaseTypes.ETunerTypes type)
        {
            lock (_cs)
            {
                if (list == null)
                {
                    list = new List<ListInfo>();
                    m_TransponderList.LoadTranspondersListInfoLists(type, list);
                }
                return list;
            }
        }

        /// <summary>
        /// This nave to be called if app instal new transponder list
        /// </summary>
        public void Refresh()
        {
            // The fields are nulled under the same lock, so the next property access rebuilds the
            // list through LoadTranspondersListInfoLists.
            lock(_cs)
            {
                m_SatInfoListInst = null;
                m_CabInfoListInst = null;
                m_TerInfoListInst = null;
                m_IPTVInfoListInst = null;
                m_ATSCInfoListInst = null;
                m_AnalogTVInfoListInst = null;
            }
        }

        public void SetRootPathForTransponders(NoPCL.PclFolder path)
        {
            m_TransponderList.SetRootPathForTransponders(path);
        }

        #region command / reaction on browsing lists

        public List<ListInfo> GetListByType(BaseTypes.ETunerTypes type)
        {
            List<ListInfo> ret = null;
            switch (type)
            {
                case BaseTypes.ETunerTypes.DVB_C:
                    ret = m_CabInfoList;
                    break;
                case BaseTypes.ETunerTypes.DVB_S:
                    ret = m_SatInfoList;
                    break;
                case BaseTypes.ETunerTypes.ISDB_T:
                // ISDB_T shares the terrestrial list built for DVB_T.
                case BaseTypes.ETunerTypes.DVB_T:
                    ret = m_TerInfoList;
                    break;
                case BaseTypes.ETunerTypes.IPTV:
                    ret = m_IPTVInfoList;
                    break;
                case BaseTypes.ETunerTypes.ATSC:
                    ret = m_ATSCInfoList;
                    break;
                case BaseTypes.ETunerTypes.AnalogTV:
                    ret = m_AnalogTVInfoList;
                    break;
            }
            // Returns null for types without a list, such as TUNER_ERROR.
            return ret;
        }

        /// <summary>
        /// used in Settings, to set combobxt list
        /// </summary>
        /// <param name="type"></param>
        /// <param name="positions"></param>
        /// <returns></returns>
        public string[] GetSatNames(BaseTypes.ETunerTypes type, out List<int> positions)
        {
            string[] s = null;
            positions = new List<int>();

            // Satellite entries get a position prefix, and positions is filled in step with the
            // names, so index i of both refers to the same entry.
            if (type == BaseTypes.ETunerTypes.DVB_S)
            {
                s = new string[m_SatInfoList.Count];
                for (int i = 0; i < m_SatInfoList.Count; i++)
                {
                    int pos = m_SatInfoList[i].m_ID.SatPosition;
                    positions.Add(pos);
                    string pText = SatelliteTunerProvider.GetPositionTextFixed(pos);
                    s[i] = pText + " : " + m_SatInfoList[i].Caption;
                }
            }
            else
            {
                // For other types positions stays empty, and the result is null when the type has
                // no list.
                List<ListInfo> l = GetListByType(type);

                if (l != null)
                {
                    s = new string[l.Count];
                    for (int i = 0; i < l.Count; i++)
                    {
                        s[i] = l[i].Caption;
                    }
                }
            }
            return s;
        }

        public CTransponderListID GetUriBySatelliteName(BaseTypes.ETunerTypes type, string caption)
        {
            List<ListInfo> l = GetListByType(type);
            if (l != null)
            {
                foreach (ListInfo info in l)
                {
                    // Captions match exactly and case-sensitively; the first hit wins and no match
                    // yields CTransponderListID.Empty.
                    if (info.Caption == caption)
                    {
                        return info.m_ID;
                    }
                }
            }
            return CTransponderListID.Empty;
        }

        public string GetCaptionByUri(BaseTypes.ETunerTypes type, string ID)
        {
            List<ListInfo> l = GetListByType(type);

            if (l != null)
            {
                foreach (ListInfo info in l)
                {
                    // ID is compared with each entry's "~region##city##provider" key. When nothing
                    // matches, the ID is returned unchanged as its own caption.
                    if (info.GetM3uBaseItemID() == ID)
                        return info.Caption;
                }
            
            }
            return ID;
        }

        public string GetSatelliteName(int position, bool with_position)
        {
            string s = "";
            if (with_position)
                s = SatelliteTunerProvider.GetPositionText(position) + " :";

            // Built as a DVB_S id so that IsSame compares integer positions against each satellite
            // entry.
            CTransponderListID id = new CTransponderListID(BaseTypes.ETunerTypes.DVB_S, position);

            foreach (ListInfo info in m_SatInfoList)
            {
                if (info.m_ID.IsSame(id))
                {
                    return s + info.Caption;
                }
            }

            // Fallback text when no satellite list has this position.
            return s + "satellite name not founded";
        }
        #endregion

        public NoPCL.PclFolder GetTranspondersPath2(BaseTypes.ETunerTypes type, bool user)
        {
            return m_TransponderList.GetTranspondersPath2(type, user);
        }

        public void LoadTranspondersList(LoadTranspondersListParams p)
        {
            m_TransponderList.LoadTranspondersList(p);
        }

        public void SaveTranspondersList(List<BaseTypes.TransponderInfo> list, CTransponderListID _id)
        {
            m_TransponderList.SaveTranspondersList(list, _id);
        }

        public NoPCL.PclFile GetM3uFileForID(string id)
        {
            return m_TransponderList.GetM3uFileForID(id);
        }
    }
}
