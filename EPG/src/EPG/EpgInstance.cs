using System;
using System.Collections.Generic;

namespace EPG
{
	public static class EpgInstance
	{
		/// <summary>
		/// The guide the engine fills from the stream.
		/// </summary>
		public static EPG.Data.EpgDataStorage MainStorage = new EPG.Data.EpgDataStorage();
	}
}
