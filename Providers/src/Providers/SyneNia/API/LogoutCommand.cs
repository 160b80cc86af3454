/*
 * Builds the SyneNia logout request, passing the current session id under the parameter name that
 * the login reply supplied in sid_name.
 */
using Providers.OTTBase;

namespace Providers.SyneNia.API
{
    class LogoutCommand : LogoutBaseCommand
    {
        internal LogoutCommand(ApiManagerBase m)
            : base(m)
        {
        }

        protected override string MakeUrl()
        {
            return (string.Format("{0}/logout?{1}={2}", ApiManagerBase.GetProviderType().ApiServerUrl, ((ApiManager)ApiManagerBase).m_Session2.m_SidName, ((ApiManager)ApiManagerBase).m_Session2.m_SID));
        }

        protected override string GetDebugXmlText()
        {
            return "";
        }
   }
}
