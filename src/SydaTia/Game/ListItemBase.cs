using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Base of the GamingPanel centre-list items. CenterContentMgr builds each item through the
    /// four-argument SetPro; a click opens the panel the item's show style implies.
    /// </summary>
    public class ListItemBase : MonoBehaviour
    {
        [SerializeField]
        protected Image m_ImgItemIcon;

        [SerializeField]
        private Button m_BtnNormal;

        protected TDItemScratch m_TDItemScratch;

        private byte m_ItemAreaType;
        private byte m_ItemShowStyle;
        private int m_CurInListIndex;
        private Sequence m_BobSequence;

        protected Button BtnNormal
        {
            get { return m_BtnNormal; }
            set { m_BtnNormal = value; }
        }

        public TDItemScratch TDItemScratch
        {
            get { return m_TDItemScratch; }
        }

        public ItemShowStyle ItemShowStyle
        {
            get { return (ItemShowStyle)m_ItemShowStyle; }
        }

        public RectTransform RectTrsSelf
        {
            get { return transform as RectTransform; }
        }

        /// <summary>
        /// The item's width, used to centre it in the list.
        /// </summary>
        public float RectAnchorXSize
        {
            get { return RectTrsSelf.sizeDelta.x; }
        }

        protected virtual void Awake()
        {
            Init();
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void Init()
        {
        }

        /// <summary>
        /// The only entry point: stores where the item sits, then fills it and wires its button.
        /// </summary>
        public void SetPro(TDItemScratch tDItemScratch, byte itemAreaType, byte itemShowStyle, int curInListIndex)
        {
            m_ItemAreaType = itemAreaType;
            m_ItemShowStyle = itemShowStyle;
            m_CurInListIndex = curInListIndex;

            SetPro(tDItemScratch);
            HandleBtnEvent();
        }

        public virtual void SetPro(TDItemScratch tDItemScratch)
        {
            m_TDItemScratch = tDItemScratch;
        }

        /// <summary>
        /// Listeners are cleared first, since pooled items are set up again on every list build.
        /// </summary>
        protected virtual void HandleBtnEvent()
        {
            BtnNormal.onClick.RemoveAllListeners();
            BtnNormal.onClick.AddListener(() =>
            {
                AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
                HandleItemAction();
            });
        }

        /// <summary>
        /// Called by the panel the item opened once the item's play has ended.
        /// </summary>
        public virtual void HandleEventEnd()
        {
        }

        /// <summary>
        /// The centred item's action, as if its button were clicked.
        /// </summary>
        public virtual void TriggerCurItemBtnEvent()
        {
            HandleItemAction();
        }

        /// <summary>
        /// The extra scratch an item grants (ItemAdBig after its ad): the scratch card of this
        /// item's row.
        /// </summary>
        protected void HandleItemEvent()
        {
            UIMgr.S.OpenPanel(UIID.ScratchPanel, this);
        }

        public void RecycleSelf()
        {
            EntityControl.S.Recycle(gameObject);
        }

        /// <summary>
        /// Pulses the item until SetSelfStopBob.
        /// </summary>
        public void SetSelfStartBob()
        {
            m_BobSequence = DOTween.Sequence()
                .Append(transform.DOScale(Vector3.one * 1.05f, 0.5f))
                .Append(transform.DOScale(Vector3.one, 0.5f))
                .SetLoops(-1);
        }

        public void SetSelfStopBob()
        {
            if (m_BobSequence != null)
            {
                m_BobSequence.Kill();
                m_BobSequence = null;
            }
            transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Opens the panel the show style implies; styles with no panel do nothing.
        /// </summary>
        private void HandleItemAction()
        {
            switch (ItemShowStyle)
            {
                case ItemShowStyle.ItemBannerBig:
                case ItemShowStyle.ItemBannerSmall:
                case ItemShowStyle.ItemEveryDay:
                    UIMgr.S.OpenPanel(UIID.ScratchPanel, this);
                    break;
                case ItemShowStyle.ItemFlopCard:
                    UIMgr.S.OpenPanel(UIID.FlopStartPopPanel);
                    break;
                case ItemShowStyle.ItemFreeToken:
                    UIMgr.S.OpenPanel(UIID.FreeTokensPanel);
                    break;
                case ItemShowStyle.ItemCommon:
                    // 金币雨: the catch game.
                    UIMgr.S.OpenPanel(UIID.CatchGoldPanel);
                    break;
                case ItemShowStyle.ItemTicketOne:
                case ItemShowStyle.ItemTicketTwo:
                    HandleTicketAction();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Ticket-one follows the 50-ticket state, ticket-two the 100-ticket state; a ticket in
        /// its countdown opens nothing.
        /// </summary>
        private void HandleTicketAction()
        {
            ItemTicketState ticketState = ItemShowStyle == ItemShowStyle.ItemTicketOne
                ? DataClassHandler<GameData>.data.m_ItemContentDate.m_Ticket50State
                : DataClassHandler<GameData>.data.m_ItemContentDate.m_Ticket100State;

            switch (ticketState)
            {
                case ItemTicketState.Normal:
                    UIMgr.S.OpenPanel(UIID.GetTicketPanel, this);
                    break;
                case ItemTicketState.GetMoreTickets:
                    UIMgr.S.OpenPanel(UIID.BuyTicketPanel, this);
                    break;
                case ItemTicketState.LeftDayRevealNow:
                    UIMgr.S.OpenPanel(UIID.BetterLuckNextTimesPanel, this);
                    break;
                default:
                    break;
            }
        }
    }
}
