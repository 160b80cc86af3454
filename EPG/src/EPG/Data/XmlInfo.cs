using System;
using System.Collections.Generic;

namespace EPG.Data
{
	/// <summary>
	/// Attributes of the root "tv" element of the last XMLTV file read.
	/// </summary>
	public class XmlInfo
	{
		public Dictionary<string, string> m_DocAttrs = new Dictionary<string, string>();

		public XmlInfo()
		{
		}
	}
}
