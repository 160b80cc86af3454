/*
 * Magazine list render that switches on external description mode, reports itself as the captions
 * list render type, and keeps its settings under a separate key.
 */
using System.Windows.Forms;

namespace EPG.UI
{
    public class MagazineListDesctiptionEpgRender : MagazineListEpgRender
    {
        #region Ctor
        public MagazineListDesctiptionEpgRender()
            : base()
        {
            // Assigned after base() has run, so this value wins over anything the base constructor
            // set.
            this.bExternalDesctiptionMode = true;
        }
        #endregion

        #region IEpgRender
        public override ERender GetRenderType()
        {
            return ERender.EpgCaptionsList;
        }

        public override string GetSettingsKeyName()
        {
            return "EventDescriptionList";
        }

        public override void Init(EPGChannelListHelperParams p, IEpgRenderBackAPI EpgRenderBack)
        {
            base.Init(p, EpgRenderBack);
        }
        #endregion
    }
}
