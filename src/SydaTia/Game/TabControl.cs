/*
 * A tab bar switches between two horizontal list views: the main list with Booster and Mining
 * tabs, and the shop list with Shop and Mall tabs. Each tab click activates one list, deactivates
 * the other, scrolls to a start position and updates the tab images and text colours. Scrolling
 * the main list re-highlights Booster or Mining from the scroll position. m_ColorArray needs at
 * least two entries: index 0 colours the selected tab's text and index 1 the unselected ones.
 * Start selects Mining, so the control opens on the main list.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;
using DG.Tweening;

namespace SydaTia.Game
{
    public class TabControl : MonoBehaviour
    {
        [SerializeField]
        IUListView m_ListView;
        [SerializeField]
        IUListView m_ShopListView;
        [SerializeField]
        ScrollRect m_ScrollRect;
        [SerializeField]
        ScrollRect m_ShopScrollRect;
        [SerializeField]
        Color[] m_ColorArray;
        [SerializeField]
        AbstractPanel m_ParentPanel;

        [SerializeField]
        Button m_BoosterButton;
        [SerializeField]
        Button m_MiningButton;
        [SerializeField]
        Button m_ShopButton;
        [SerializeField]
        Button m_MallButton;
        [SerializeField]
        Image m_BoosterTabImage;
        [SerializeField]
        Image m_MiningTabImage;
        [SerializeField]
        Image m_ShopTabImage;
        [SerializeField]
        Image m_MallTabImage;

        [SerializeField]
        Image m_BoosterTabImage1;
        [SerializeField]
        Image m_MiningTabImage1;
        [SerializeField]
        Image m_ShopTabImage1;
        [SerializeField]
        Image m_MallTabImage1;

        [SerializeField]
        Text m_BoosterText;
        [SerializeField]
        Text m_MiningText;
        [SerializeField]
        Text m_ShopText;
        [SerializeField]
        Text m_MallText;

        [SerializeField]
        Image m_BGImage;
        [SerializeField]
        Sprite[] m_BgArray;

        private void Awake()
        {
            // Booster and Mining buttons are required, while Shop and Mall are null-checked and
            // may be left unassigned. Only the main scroll rect gets a value listener.
            m_BoosterButton.onClick.AddListener(OnBoosterButtonClick);
            m_MiningButton.onClick.AddListener(OnMiningButtonClick);
            if (m_ShopButton != null)
            {
                m_ShopButton.onClick.AddListener(OnShopButtonClick);
            }
            if (m_MallButton != null)
            {
                m_MallButton.onClick.AddListener(OnMallButtonClick);
            }
            m_ScrollRect.onValueChanged.AddListener(UpdateUI);
        }

        private void UpdateShopList(Vector2 arg0)
        {
            // Past seven cells' worth of normalized scroll the Mall tab is highlighted, otherwise
            // Shop.
            if (m_ShopScrollRect.horizontalNormalizedPosition > 7 * m_ShopListView.cellPrecent)
            {
                SetShopListClickState(false);
            }
            else
            {
                SetShopListClickState(true);
            }
        }

        void OnMallButtonClick()
        {
            // Passing true activates the shop list and deactivates the main list.
            HideShopListView(true);
            // Both main tabs are set to the unselected look because the main list is now hidden.
            SetNormalButtonState();
            SetShopListClickState(false);
            // Mall uses the same start index as Shop; only the highlight differs.
            m_ShopListView.MoveByIndex(0);
        }
        void OnShopButtonClick()
        {
            HideShopListView(true);
            SetNormalButtonState();
            SetShopListClickState(true);
            m_ShopListView.MoveByIndex(0);
        }

        private void UpdateUI(Vector2 arg0)
        {
            // Past two cells' worth of scroll counts as Mining. For example, with cellPrecent 0.2,
            // position 0.5 exceeds 0.4 and Mining is highlighted, while 0.3 highlights Booster.
            if(m_ScrollRect.horizontalNormalizedPosition > 2 * m_ListView.cellPrecent)
            {
                SetButtonState(true);
            }
            else
            {
                SetButtonState(false);
            }
        }

        void Start()
        {
            OnMiningButtonClick();
        }

        void OnMiningButtonClick()
        {
            // Passing false shows the main list and resets the shop tabs to unselected.
            HideShopListView(false);
            SetButtonState(true);
            m_ListView.MoveByIndex(3);
        }

        void OnBoosterButtonClick()
        {
            HideShopListView(false);
            SetButtonState(false);
            m_ListView.MoveToTarget(0);
        }

        /// <summary>
        /// True means Mining is selected. The images ending in "1" mark the selected tab and the
        /// plain images mark the unselected one, so each pair is always toggled in opposition.
        /// </summary>
        void SetButtonState(bool isMining)
        {
            if (isMining)
            {
                m_BoosterTabImage.enabled = true;
                m_MiningTabImage.enabled = false;
                m_BoosterTabImage1.enabled = false;
                m_MiningTabImage1.enabled = true;
                m_BoosterText.color = m_ColorArray[1];
                m_MiningText.color = m_ColorArray[0];
            }
            else
            {
                m_BoosterTabImage.enabled = false;
                m_MiningTabImage.enabled = true;
                m_BoosterTabImage1.enabled = true;
                m_MiningTabImage1.enabled = false;
                m_BoosterText.color = m_ColorArray[0];
                m_MiningText.color = m_ColorArray[1];
            }
        }

        void HideShopListView(bool active)
        {
            m_ShopListView.gameObject.SetActive(active);
            m_ListView.gameObject.SetActive(!active);
            // Leaving the shop list resets the Shop and Mall tabs so they don't keep a stale
            // highlight.
            if (active == false)
            {
                SetShopListButtonNormalState();
            }
        }

        void SetShopListButtonNormalState()
        {
            m_ShopTabImage.enabled = true;
            m_ShopText.color = m_ColorArray[1];
            m_MallTabImage.enabled = true;
            m_MallText.color = m_ColorArray[1];
            m_MallTabImage1.enabled = false;
        }

        /// <summary>
        /// True selects Shop: its text takes colour 0 and its plain image is hidden, while Mall
        /// shows its plain image and colour 1. False reverses the Mall side and turns on Mall's
        /// selected image.
        /// </summary>
        void SetShopListClickState(bool isShop)
        {
            m_ShopTabImage.enabled = !isShop;
            m_ShopText.color = isShop ? m_ColorArray[0] : m_ColorArray[1];
            m_MallTabImage.enabled = isShop;
            m_MallTabImage1.enabled = !isShop;
            m_MallText.color = isShop ? m_ColorArray[1] : m_ColorArray[0];
        }

        private void SetNormalButtonState()
        {
            // Both Booster and Mining get the unselected images and colour 1. This is used while
            // the shop list is shown.
            m_BoosterTabImage.enabled = true;
            m_MiningTabImage.enabled = true;
            m_BoosterTabImage1.enabled = false;
            m_MiningTabImage1.enabled = false;
            m_BoosterText.color = m_ColorArray[1];
            m_MiningText.color = m_ColorArray[1];
        }
    }

}
