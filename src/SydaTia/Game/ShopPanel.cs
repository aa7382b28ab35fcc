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
            m_DiamondCount.text = GameInfo.data.GetDiamondCount().ToString();
        }

        protected override void OnPanelOpen(params object[] args)
        {
        }

        /// <summary>
        /// The diamond count is read at init, and OnOpen reads it again on every open, also of a
        /// panel already open.
        /// </summary>
        protected override void OnUIInit()
        {
            m_DiamondCount.text = GameInfo.data.GetDiamondCount().ToString();
            m_BackPanel.onClick.AddListener(CloseSelfPanel);
        }
    }

}
