using System;
using System.Collections.Generic;
using System.Net;

namespace EPG.Data
{
	public static class EpgStrings
	{
		/// <summary>
		/// Decodes HTML character references that guide sources leave in their texts
		/// ("&amp;quot;", "&amp;nbsp;", "&amp;#233;").
		/// </summary>
		public static string FromWeb(string s)
		{
			return WebUtility.HtmlDecode(s);
		}
	}
}
