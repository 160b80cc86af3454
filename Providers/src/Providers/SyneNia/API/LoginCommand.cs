/*
 * Performs the SyneNia login request: MakeUrl builds a URL carrying the login and a derived
 * password hash, and ParseResult turns the XML reply into a Session. The reply is read twice with
 * fresh readers. The first pass collects the session id, its parameter name and any error; the
 * second hands the reply to GetSettingsCommand.ParseSettingsXml, whose settings are applied to the
 * manager when present.
 */
using System;
using System.Xml;
using System.IO;
using Providers.OTTBase;

namespace Providers.SyneNia.API
{
    class LoginCommand : LoginBaseCommand
    {
        internal LoginCommand(ApiManagerBase manager)
            : base(manager)
        {
        }

        protected override string MakeUrl()
        {
            string pass = ((ApiManager)ApiManagerBase).GetPassword();
            string login = ((ApiManager)ApiManagerBase).GetLogin();

            // The password is sent only as MD5 of the lower-cased concatenation of MD5(login) and
            // MD5(password). The login itself is escaped for the query string.
            string password_md5 = CalculateMD5Hash(Tools.CfgString.ToLower(CalculateMD5Hash(login) + CalculateMD5Hash(pass)));
            return string.Format("{0}/login?login={1}&pass={2}", ApiManagerBase.GetProviderType().ApiServerUrl, Uri.EscapeDataString(login), password_md5);
        }

        protected override string GetDebugXmlText()
        {
            return "";
        }
        /// <summary>
        /// Virtual hook that by default lets ApiManager turn an error element into message text.
        /// </summary>
        protected virtual string ErrorXmlHelper(XmlReader reader)
        {
            return ((ApiManager)ApiManagerBase).ErrorXmlHelper(reader);
        }

         protected override Session ParseResult(string text, out string err)
        {
            if (string.IsNullOrEmpty(text))
            {
                // An empty reply counts as failure: no session and a generic error.
                err = "Error!";
                return null;
            }

            err = "";
            Session session = new Session();

            try
            {
                using (StringReader strReader = new StringReader(text))
                {
                    using (XmlReader reader = Tools.MyFileFunctions.CreateXmlReader(strReader))
                    {
                        while (reader.Read())
                        {
                            if (reader.IsStartElement())
                            {
                                // Element names match case-insensitively; other elements are
                                // skipped.
                                switch (Tools.CfgString.ToLower(reader.Name))
                                {
                                    case "sid":
                                        session.m_SID = reader.ReadString();
                                        break;
                                    case "sid_name":
                                        session.m_SidName = reader.ReadString();
                                        break;
                                    case "error":
                                        // An error element sets err, but parsing continues and the
                                        // session is still returned, so callers must check err as
                                        // well as null.
                                        err = ErrorXmlHelper(reader);
                                        break;
                                }
                            }
                        }
                    }
                }

                // A second reader is needed because the first was consumed to the end.
                using (StringReader strReader = new StringReader(text))
                {
                    using (XmlReader reader = Tools.MyFileFunctions.CreateXmlReader(strReader))
                    {
                        string error_text;
                        SessionSettings ss = GetSettingsCommand.ParseSettingsXml(reader, out error_text, (ApiManager)ApiManagerBase, null);

                        if (ss != null)
                            ApiManagerBase.ApplySettings(ss);
                    }
                }
            }
            catch
            {
                // Any exception in either pass discards the session and logs the failure.
                err = "Crash in LoginCommand Xml parser";
                ((ApiManager)ApiManagerBase).m_Log.WriteLine("Crash in LoginCommand Xml parser");
                return null;
            }

            return session;
        }
    }
}
