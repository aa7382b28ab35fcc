using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ShopPanel : AbstractPanel
    {
        [SerializeField]
        private Button m_BackPanel;
        [SerializeField]
        private Text m_DiamondCount;
        [SerializeField]
        private USimpleListView m_ListView;

        public ShopPanel() { }

        protected override void OnOpen()
        {
        }

        protected override void OnPanelOpen(params object[] args)
        {
        }

        /// <summary>
        /// The diamond count is read only once, at init, and is not refreshed when the panel
        /// reopens.
        /// </summary>
        protected override void OnUIInit()
        {
            m_DiamondCount.text = GameInfo.data.GetDiamondCount().ToString();
            m_BackPanel.onClick.AddListener(CloseSelfPanel);
        }
    }

}
