/*
 * Bundles the inputs and output buffer for MuxTablesManager.LoadTranspondersList: the device, the
 * list id, and the caller's list that receives the loaded transponders.
 */
using System;
using System.Collections.Generic;

namespace Providers.Satellite.TranspondersBase
{
    public class LoadTranspondersListParams
    {
        public BaseTypes.DeviceID m_DeviceID;
        public CTransponderListID m_ID;
        /// <summary>
        /// Read through m_ID, so m_ID must be set before this is used.
        /// </summary>
        public BaseTypes.ETunerTypes m_TunerType { get { return m_ID.Type; } }
        public bool m_bForceOrigenal;
        /// <summary>
        /// Return TransponderList 
        /// </summary>
        public System.Collections.Generic.List<BaseTypes.TransponderInfo> m_ResultList;
        public ChList.Import.M3uFormat.M3uFileInfo m_M3uFileInfo;

        public LoadTranspondersListParams(BaseTypes.DeviceID dev, CTransponderListID id, System.Collections.Generic.List<BaseTypes.TransponderInfo> list)
        {
            m_DeviceID = dev;
            m_ID = id;
            m_ResultList = list;
        }
    }
}
