/*
 * Runs the multiplier spin opened from GetTicketPanel, which passes itself as the first argument.
 * A spin picks one of the multipliers 2, 3, 4, 5 or 10. It rotates the wheel fifteen turns while a
 * timer chain cycles the multiplier text, and the text lands on the chosen value. Two timer units
 * after the rotation ends, the panel hides itself and reports the multiplier to GetTicketPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
using UnityEngine.Events;
using DG.Tweening;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class SpinTicketPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnSpin;
        [SerializeField]
        private Transform m_TransSpinBg;
        [SerializeField]
        private Text m_TxtRewardNum;
        [SerializeField]
        private Text m_TxtTip;

        // 转盘滚动数字显示区间
        private List<int> m_StrRewards;
        private GetTicketPanel m_Panel;
        private int m_CurrentStep;
        private int m_TargetStep;
        private int m_RewardIndex ;
        private float m_SpinTime = 3.5f;
        private float m_SpinSingleTime = 0.5f;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_StrRewards = new List<int>();
            m_StrRewards.Add(2);
            m_StrRewards.Add(3);
            m_StrRewards.Add(4);
            m_StrRewards.Add(5);
            m_StrRewards.Add(10);


            m_BtnSpin.onClick.AddListener(OnClickSpin);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            m_TxtRewardNum.text = TDLanguageTable.Get("Raffle_Spin_1");
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // Without arguments, the previous m_Panel and the button state are left as they were.
            if (args == null || args.Length <= 0)
            {
                return;
            }
            m_Panel = (GetTicketPanel)args[0];
            m_BtnSpin.interactable = true;

            m_TxtTip.text = TDLanguageTable.Get("Raffle_Spin_Des_1");
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        private void OnClickSpin()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("jiangjuanspin");
            StartSpin();
        }

        private void StartSpin()
        {
            m_CurrentStep = 0;
            // The text interval shrinks at each step, so it is reset before every spin.
            m_SpinSingleTime = 0.3f;
            m_BtnSpin.interactable = false;

            m_RewardIndex = RandomHelper.Range(0, m_StrRewards.Count);
            Log.w("Reward:" + m_StrRewards[m_RewardIndex]);


            // Seven full laps plus the index make the last value shown the chosen one: index 2
            // gives a target of 37, and 37 % 5 = 2 shows 4x.
            m_TargetStep = m_RewardIndex + m_StrRewards.Count * 7;

            m_TxtTip.text = TDLanguageTable.Get("Raffle_Spin_Des");

            m_TransSpinBg.DOLocalRotate(new Vector3(0,0,5400), m_SpinTime, RotateMode.FastBeyond360)
                .SetEase(Ease.OutBounce)
                .OnComplete(OnSpinComplete);

            // The first text change waits 0.3, and later ones wait 0.25, 0.2, 0.15, 0.1 and then
            // 0.05 each. The text therefore settles after 1.0 + 0.05 × (target − 5) timer units,
            // which is 2.5 for index 0.
            TMonoSingleton<Timer>.S.Post2Scale(ChangeRewardText,m_SpinSingleTime);
        }

        private void OnSpinComplete()
        {
            TMonoSingleton<Timer>.S.Post2Scale((t) =>{
                HideSelfWithAnim(); 
                // 打开领取彩票面板
                m_Panel.HandlePanelPro(m_StrRewards[m_RewardIndex]);
            },2);
        }

        private void ChangeRewardText(int t)
        {
            // Once the step reaches the target, no further timer is posted, and the chain ends.
            if (m_CurrentStep < m_TargetStep)
            {
                m_CurrentStep++;
                int tempNum = m_StrRewards[m_CurrentStep % m_StrRewards.Count];
                m_TxtRewardNum.text = TDLanguageTable.Get($"Raffle_Spin_{tempNum}x");
                m_SpinSingleTime -= 0.05f;
                m_SpinSingleTime = Mathf.Max(0.05f, m_SpinSingleTime);
                TMonoSingleton<Timer>.S.Post2Scale(ChangeRewardText, m_SpinSingleTime);
            }
        }
    }
}
