using System;
using System.Collections.Generic;
using BaseTypes;

namespace EPG.Data
{
	/// <summary>
	/// A channel read from a guide file with its programmes, before it goes into an
	/// EpgDataStorage.
	/// </summary>
	public class ImportEpgChannel
	{
		public string Caption;
		public string Xmltv_TvgID;
		public string Xmltv_ChLogo;
		public EImageIndex ChannelTypeImage;
		public ChannelID ChannelID;
		public List<EpgEvent> EpgEvents = new List<EpgEvent>();

		public ImportEpgChannel()
		{
		}
	}
}
