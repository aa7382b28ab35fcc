/*
 * Shows the upgrades of one gear. Opening with a GearInfo stores its upgrade list, sets a "No. n"
 * title and binds each UpgradeItem to the handler at the same index. Closing sends
 * OnCloseGearUpgradePanel and unbinds every item. An OnCancleGearUpgrade event closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class GearUpgradePanel : UpgradeButtonHolderPanel
	{
        [SerializeField]
        private IUListView m_ListView;
        [SerializeField]
        private Button m_CloseButton;
        [SerializeField]
        private Text m_NameLabel;
        [SerializeField]
        private UpgradeItem[] m_ItemList;

        private List<UpgradeInfo> m_UpgradeInfoList;
        private GearInfo m_GearInfo;

        protected override void OnOpen()
        {
            RegisterEvent(EventID.OnCancleGearUpgrade, OnCancleGearUpgrade);
        }

        void OnCancleGearUpgrade(int key, params object[] param) {
            CloseSelfPanel();
        }

        protected override void OnUIInit()
        {
            m_CloseButton.onClick.AddListener(CloseSelfPanel);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // args[0] must be a GearInfo; anything else leaves info null and the next line throws.
            GearInfo info = args[0] as GearInfo;
            // The lists are compared by reference, so opening again for the same gear returns
            // early and leaves the labels and item bindings as they are.
            if (info.GetUpgradeInfoList() == m_UpgradeInfoList)
                return;

            m_GearInfo = info;
            m_UpgradeInfoList = info.GetUpgradeInfoList();
            UpdateUI();
            SetUpgradeItemData();
        }

        protected override void OnClose()
        {
            TSingleton<EventSystem>.S.Send(EventID.OnCloseGearUpgradePanel);
            for (int i = 0; i < m_ItemList.Length; i++)
            {
                m_ItemList[i].UnBindHandler();
            }
        }       

        private void UpdateUI()
        {
            m_NameLabel.text = "No. " + m_GearInfo.GetGearIndex();
        }

        private void SetUpgradeItemData()
        {
            for (int i = 0; i < m_ItemList.Length; i++)
            {
                // The upgrade list needs at least as many entries as m_ItemList, or indexing
                // throws.
                m_ItemList[i].SetData(this, m_UpgradeInfoList[i].GetHandler());
            }
        }
    }
}
