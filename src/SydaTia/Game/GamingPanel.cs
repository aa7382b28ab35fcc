/*
 * Main game screen with a row of bottom tabs that switch the center list between scratch, lotto,
 * game and spin content through CenterContentMgr. Tab buttons are bound by reflection to public
 * OnClick methods named after each button. Every tab handler ends in ShowPage, which stores the
 * current tab in m_ShowType and skips repeat selections. Opening the panel starts a delayed
 * coroutine for follow-up panels and subscribes to EasyTouch; closing unsubscribes and closes the
 * bottom info panel. Touch events drive an idle hint: 5 seconds after a touch ends, one list item
 * starts a bob animation, and the next touch stops it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using HedgehogTeam.EasyTouch;
using Ixberex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Spine.Unity;

namespace SydaTia.Game
{
	public class GamingPanel : AbstractAnimPanel
    {
        [SerializeField] private Button m_BtnBack;
        [SerializeField] private Button m_BtnAccount;
        [SerializeField] private Transform m_TrsWinTableParent;
        /// <summary>
        /// Indexed by GamingShowType, so the array order must match the enum: Scratch, Lotto, Game,
        /// Spin.
        /// </summary>
        [SerializeField] private GamingBottomBtn[] m_BtnBottoms;

        /// <summary>
        /// The tab currently shown. It starts as Scratch, the enum's default value.
        /// </summary>
        private GamingShowType m_ShowType;


        private Coroutine coroutine;

        private enum GamingShowType
        {
            Scratch,
            Lotto,
            Game,
            Spin
        }

        protected override void OnUIInit()
        {
            base.OnUIInit();
            CenterContentMgr.S.Init();

            m_BtnBack.onClick.AddListener(() =>
            {
                CloseSelfPanel();
            });

            m_BtnAccount.onClick.AddListener(() =>
            {
                UIMgr.S.OpenPanel(UIID.AccountPanel);
            });

            for (int i = 0; i < m_BtnBottoms.Length; i++)
            {
                // A button named, for example, Scratch binds to OnClickScratch. GetMethod finds
                // only public methods here, and a button with no matching method gets no listener.
                MethodInfo _MethodInfo = GetType().GetMethod(string.Format("OnClick{0}", m_BtnBottoms[i].name));
                if (_MethodInfo != null)
                {
                    m_BtnBottoms[i].Btn.onClick.AddListener(() =>
                    {
                        // _MethodInfo is declared inside the loop, so each listener captures its
                        // own method.
                        _MethodInfo.Invoke(this, null);
                    });
                }
            }

            if (GameplayMgr.S.m_IsOrganic)//组织用户 屏蔽字母彩金 其他显示
            {
                // Hides the Lotto tab, found by its enum index, for organic users.
                m_BtnBottoms[(int)GamingShowType.Lotto].gameObject.SetActive(false);
            }
            
         
        }

        protected override void OnOpen()
        {
            base.OnOpen();
           
            UIMgr.S.ClosePanelAsUIID(UIID.SigninPanel);
            AudioMgr.S.PlayBg("bg_main");

            StartCoroutine(OnOpenPanel());

            OnEasyTouchAdd();
            // ShowPage ignores a tab equal to m_ShowType, and the field starts as Scratch. It is
            // set to another value here so that the Scratch page is built and highlighted on every
            // open.
            m_ShowType = GamingShowType.Spin;
            ShowPage(GamingShowType.Scratch);
        }

    
        IEnumerator OnOpenPanel()
        {
            // Waits 3 seconds after opening before the follow-up panels appear.
            yield return new WaitForSeconds(3f);

            OnOpenHandler();

            OpenDependPanel(UIID.BottomInfoPanel, null);

            if (!GameplayMgr.S.m_IsOrganic)
            {
                // Only non-organic users get the win table created under m_TrsWinTableParent.
                EntityControl.S.CreatWinTable(m_TrsWinTableParent);
            }
        }

        protected override void OnPanelShowComplete()
        {
            base.OnPanelShowComplete();
        }

        protected override void OnClose()
        {
            base.OnClose();

            UIMgr.S.ClosePanelAsUIID(UIID.BottomInfoPanel);
            // Pairs with OnEasyTouchAdd in OnOpen. Without it, the static EasyTouch events would
            // keep calling into a closed panel.
            OnEasyTouchRemove();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            // Closes the panel once its hide has completed.
            CloseSelfPanel();
        }

        protected override void OnSortingLayerUpdate()
        {
            base.OnSortingLayerUpdate();
        }


        /// <summary>
        /// The first call only sets isShowLogin. Later calls open SignPanel when the weekly sign-in
        /// state allows signing.
        /// </summary>
        public void OnOpenHandler()
        {
            if (!GameplayMgr.S.isShowLogin)
            {
                GameplayMgr.S.isShowLogin = true;
            }
            else
            {
                if (TSingleton<SignSystem>.S.weekSignState.isSignAble)
                {
                    UIMgr.S.OpenPanel(UIID.SignPanel);
                }
            }
        }

        private static UnityAction rq;
        /// <summary>
        /// The item that is currently bobbing, kept so the next touch can stop it.
        /// </summary>
        ListItemBase m_ListItemBase;

        private void OnEasyTouchAdd()
        {
            EasyTouch.On_TouchStart += On_TouchStart;
            EasyTouch.On_TouchUp += On_TouchUp;
        }

        private void OnEasyTouchRemove()
        {
            EasyTouch.On_TouchStart -= On_TouchStart;
            EasyTouch.On_TouchUp -= On_TouchUp;
        }

        private void On_TouchStart(Gesture gesture)
        {
            // Cancels the pending 5-second call from the last touch-up, so it cannot start a bob
            // in the middle of a touch.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }

            if (m_ListItemBase != null)
            {
                m_ListItemBase.SetSelfStopBob();
                m_ListItemBase = null;
            }
        }

        private void On_TouchUp(Gesture gesture)
        {
            // After 5 seconds, asks CenterContentMgr for an item and starts its bob. The handle is
            // kept so On_TouchStart can cancel it.
            coroutine = this.CallWithDelay(() =>
            {
                m_ListItemBase = CenterContentMgr.S.GetSizeCanChangeItem();
                if (m_ListItemBase != null)
                {
                    m_ListItemBase.SetSelfStartBob();
                }
            }, 5f);
        }

        public void OnClickScratch()
        {
            ShowPage(GamingShowType.Scratch);
        }

        public void OnClickGame()
        {
            ShowPage(GamingShowType.Game);
        }

        public void OnClickLotto()
        {
            ShowPage(GamingShowType.Lotto);
        }

        public void OnClickSpin()
        {
            ShowPage(GamingShowType.Spin);
        }

        private void ShowPage(GamingShowType type)
        {
            if (m_ShowType == type)
            {
                return;
            }

            m_ShowType = type;
            // Highlights the button whose index equals the new tab and unhighlights the rest.
            for (int i = 0; i < m_BtnBottoms.Length; i++)
            {
                m_BtnBottoms[i].SetSelect(i == (int)m_ShowType);
            }

            // Each tab asks CenterContentMgr to build the list for its matching item area.
            switch (type)
            {
                case GamingShowType.Scratch:
                    CenterContentMgr.S.CreatItemToList(ItemAreaType.ScratchArea);
                    break;
                case GamingShowType.Game:
                   CenterContentMgr.S.CreatItemToList(ItemAreaType.SmallGameArea);
                    break;
                case GamingShowType.Lotto:
                   CenterContentMgr.S.CreatItemToList(ItemAreaType.LottoArea);
                    break;
                case GamingShowType.Spin:
                   CenterContentMgr.S.CreatItemToList(ItemAreaType.LuckySpinArea);
                    break;
            }
        }
    }
}
