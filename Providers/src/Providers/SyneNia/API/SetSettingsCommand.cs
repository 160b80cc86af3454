/*
 * Sends a change of the media server setting to SyneNia and reads back the server's reply. The
 * constructor reports through needUdate whether the requested source server differs, ignoring
 * case, from the one ApiManager currently holds. MakeUrl sends the new value under the fixed var
 * name media_server_id, and ParseResult copies the echoed value into m_Settings.
 */
using System;
using System.Xml;
using System.IO;
using Providers.OTTBase;

namespace Providers.SyneNia.API
{
    class SetSettingsCommand : SetSettingsBaseCommand
    {
        enum ESteps
        {
            Server = 0,
        }

        internal SetSettingsCommand(ApiManagerBase manager, SessionSettings ss, out bool needUdate, bool bUpdateListAfterSettings)
            : base(manager, ss, bUpdateListAfterSettings)
        {
            needUdate = false;
            if (Tools.CfgString.ToLower(((ApiManager)ApiManagerBase).m_SessionSettings.m_SourceServer) != Tools.CfgString.ToLower(ss.m_SourceServer))
                needUdate = true;
        }

        protected override string MakeUrl()
        {
            string url;

            // Unlike logout, the session id goes under the literal key "sid" rather than
            // m_SidName.
            url = string.Format("{0}/set?sid={1}&var=media_server_id&val={2}", ApiManagerBase.GetProviderType().ApiServerUrl, ((ApiManager)ApiManagerBase).m_Session2.m_SID, m_Settings.m_SourceServer);

            return url;
        }


        protected override string ParseResult(string text)
        {
            // Stays null on success; a non-null value is the error text for the caller.
            string err = null;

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
                                switch (Tools.CfgString.ToLower(reader.Name))
                                {
                                    case "media_server_id":
                                        // The value the server returns replaces the requested one
                                        // in m_Settings.
                                        m_Settings.m_SourceServer = reader.ReadString();
                                        break;
                                    case "error":
                                        err = ((ApiManager)ApiManagerBase).ErrorXmlHelper(reader);
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // A parser exception is reported as a generic error and logged.
                err = "Crash in parser!!!";
                ((ApiManager)ApiManagerBase).m_Log.WriteLine("Crash in SetSettingsCommand Xml parser");
            }

            return err;
        }
    }
}
