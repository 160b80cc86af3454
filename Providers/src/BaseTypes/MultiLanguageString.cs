using System;
using System.Collections.Generic;

namespace BaseTypes
{
	/// <summary>
	/// One text per two-letter language key.
	/// </summary>
	public class MultiLanguageString : Dictionary<string, string>
	{
		public MultiLanguageString()
		{
		}

		/// <summary>
		/// Null when there is no text in that language.
		/// </summary>
		public string GetValue(string lang)
		{
			string s;
			return TryGetValue(lang, out s) ? s : null;
		}

		/// <summary>
		/// The English text if there is one, otherwise the first text, or "" when empty.
		/// </summary>
		public static explicit operator string(MultiLanguageString s)
		{
			string res = s.GetValue("en");
			if (res != null)
				return res;
			foreach (string v in s.Values)
				return v;
			return string.Empty;
		}
	}
}
