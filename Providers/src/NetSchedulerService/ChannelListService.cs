/*
 * Channel list stored under the service's application data folder, located through
 * GetDefaultChannelsPath2.
 */
using ChList;

namespace NetSchedulerService
{
    public class ChannelListService:ChannelList
    {
        internal ChannelListService()
            : base(GetDefaultChannelsPath2(ServiceTools.GetApplicationDataPathFolder()))
        {
        }
    }
}
