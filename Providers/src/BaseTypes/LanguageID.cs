using System;
using System.Collections.Generic;
using System.Globalization;

namespace BaseTypes
{
	/// <summary>
	/// A language as its ISO 639-2 code ("eng", "deu"), packed one lower-case letter per byte into
	/// UIntValue (first letter highest). Codes of unknown two-letter languages keep their two
	/// letters.
	/// </summary>
	public struct LanguageID
	{
		public uint UIntValue;

		public LanguageID(uint id)
		{
			UIntValue = id;
		}

		/// <summary>
		/// Bibliographic codes (DVB streams use them) are stored as their terminology twins, so
		/// "ger" and "deu" are one language.
		/// </summary>
		static readonly string[] g_BibliographicCodes = {
			"alb", "arm", "baq", "bur", "chi", "cze", "dut", "fre", "geo", "ger",
			"gre", "ice", "mac", "mao", "may", "per", "rum", "slo", "tib", "wel" };
		static readonly string[] g_TerminologyCodes = {
			"sqi", "hye", "eus", "mya", "zho", "ces", "nld", "fra", "kat", "deu",
			"ell", "isl", "mkd", "mri", "msa", "fas", "ron", "slk", "bod", "cym" };

		static Dictionary<string, CultureInfo> g_CulturesBy3;
		static Dictionary<string, LanguageID> g_From2Cache = new Dictionary<string, LanguageID>();

		static CultureInfo FindCulture(string id3)
		{
			lock (g_From2Cache)
			{
				if (g_CulturesBy3 == null)
				{
					g_CulturesBy3 = new Dictionary<string, CultureInfo>();
					foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
					{
						string n = ci.ThreeLetterISOLanguageName;
						if (!string.IsNullOrEmpty(n) && ci.TwoLetterISOLanguageName != "iv" && !g_CulturesBy3.ContainsKey(n))
							g_CulturesBy3[n] = ci;
					}
				}
				CultureInfo res;
				g_CulturesBy3.TryGetValue(id3, out res);
				return res;
			}
		}

		public void SetLanguageID3(string id3)
		{
			string s = (id3 ?? string.Empty).Trim().ToLowerInvariant();
			int i = Array.IndexOf(g_BibliographicCodes, s);
			if (i >= 0)
				s = g_TerminologyCodes[i];
			uint v = 0;
			for (int n = 0; n < 3; n++)
				v = (v << 8) | (n < s.Length ? (uint)(s[n] & 0xFF) : 0);
			UIntValue = v;
		}

		public string GetLanguageID3()
		{
			string s = string.Empty;
			for (int shift = 16; shift >= 0; shift -= 8)
			{
				char c = (char)((UIntValue >> shift) & 0xFF);
				if (c != 0)
					s += c;
			}
			return s;
		}

		public bool Compare(LanguageID other)
		{
			return UIntValue == other.UIntValue;
		}

		public string GetName()
		{
			return GetName(-1);
		}

		/// <summary>
		/// Display name of the language ("English"), or its code in capitals when unknown; cut to
		/// maxLength characters when maxLength is positive.
		/// </summary>
		public string GetName(int maxLength)
		{
			string id3 = GetLanguageID3();
			CultureInfo ci = FindCulture(id3);
			string name = ci != null ? ci.DisplayName : id3.ToUpperInvariant();
			if (maxLength > 0 && name.Length > maxLength)
				name = name.Substring(0, maxLength);
			return name;
		}

		/// <summary>
		/// The ISO 639-1 code ("en") of the language, or its stored code when it has none.
		/// </summary>
		public string Get2Chars()
		{
			string id3 = GetLanguageID3();
			CultureInfo ci = FindCulture(id3);
			return ci != null ? ci.TwoLetterISOLanguageName : id3;
		}

		/// <summary>
		/// The language of the user interface, English when it has none.
		/// </summary>
		public static LanguageID Default()
		{
			string s = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			return From2Chars(s == "iv" ? "en" : s);
		}

		public static LanguageID From2Chars(string s)
		{
			s = (s ?? string.Empty).Trim().ToLowerInvariant();
			lock (g_From2Cache)
			{
				LanguageID id;
				if (g_From2Cache.TryGetValue(s, out id))
					return id;
				string id3 = s;
				try
				{
					CultureInfo ci = CultureInfo.GetCultureInfo(s);
					if (ci.TwoLetterISOLanguageName == s && !string.IsNullOrEmpty(ci.ThreeLetterISOLanguageName))
						id3 = ci.ThreeLetterISOLanguageName;
				}
				catch (ArgumentException)
				{
				}
				id.SetLanguageID3(id3);
				g_From2Cache[s] = id;
				return id;
			}
		}
	}
}
