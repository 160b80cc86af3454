using System;
using System.Collections.Generic;
using BaseTypes;

namespace EPG.Data
{
	/// <summary>
	/// A channel's programmes, sorted by UtcTime.
	/// </summary>
	public class EpgEventList : List<EpgEvent>
	{
		/// <summary>
		/// Index of the programme running at utc, or -1 when none is.
		/// </summary>
		public int FindEventForTime(DateTime utc)
		{
			int lo = 0, hi = Count - 1;
			while (lo <= hi)
			{
				int mid = (lo + hi) / 2;
				if (this[mid].UtcTime <= utc)
					lo = mid + 1;
				else
					hi = mid - 1;
			}
			// hi is the last programme starting at or before utc.
			if (hi >= 0 && this[hi].UtcEndTime > utc)
				return hi;
			return -1;
		}
	}
}
