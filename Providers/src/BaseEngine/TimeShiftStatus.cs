/*
 * Holds a snapshot of timeshift playback state: the buffer window, the view and record positions,
 * the buffer fill level, the start times, the playback type and a generation counter.
 */
using System;

namespace BaseEngine
{
    public class TimeShiftStatus
    {
        public DateTime m_UtcBeginTime;
        public DateTime m_UtcEndTime;
        public DateTime m_UtcViewTime;
        public DateTime m_UtcRecordTime;
        public DateTime m_UtcStartRecordTime;
        public float       m_BufferUsedPercent;
        public DateTime m_UtcEngineStartTime;
        public DateTime m_UtcProviderStartTime;
        public EPlaybackType m_Type;
        public int         m_Generation;


        /// <summary>
        /// Every time field reads as DateTime.MinValue until it is filled in. The two start times
        /// get that value from the DateTime default rather than from an explicit assignment.
        /// </summary>
        public TimeShiftStatus()
        {
            m_UtcRecordTime = DateTime.MinValue;
            m_UtcBeginTime = DateTime.MinValue;
            m_UtcEndTime = DateTime.MinValue;
            m_UtcViewTime = DateTime.MinValue;
            m_UtcStartRecordTime = DateTime.MinValue;
            m_BufferUsedPercent = 0;
            m_Type = EPlaybackType.PT_Channel;
            m_Generation           = 0;
        }
    }


}
