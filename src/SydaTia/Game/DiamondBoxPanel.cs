using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Shows the diamond packs waiting on the home screen. Collecting asks HomePanel to pay them
    /// (EventID.OnCollectDiamondSuccess); the panel pays nothing itself.
    /// </summary>
    public class DiamondBoxPanel : AbstractPanel
    {
        [SerializeField]
        private Button m_BtnCollect;

        [SerializeField]
        private Button m_BtnClose;

        [SerializeField]
        private Text m_TxtDiamondCount;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_BtnCollect.onClick.AddListener(() =>
            {
                EventSystem.S.Send(EventID.OnCollectDiamondSuccess);
                CloseSelfPanel();
            });

            m_BtnClose.onClick.AddListener(CloseSelfPanel);
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            // e.g. packs of 5 and 8 show "x2 +13".
            var packs = DataClassHandler<GameInfo>.data.GetDiamondPack();
            int sum = 0;
            for (int i = 0; i < packs.Count; i++)
            {
                sum += packs[i];
            }
            m_TxtDiamondCount.text = string.Format("x{0} +{1}", packs.Count, sum);
        }

        protected override void OnClose()
        {
            base.OnClose();
            EventSystem.S.Send(EventID.OnDiamondBoxPanelClose);
        }
    }
}
