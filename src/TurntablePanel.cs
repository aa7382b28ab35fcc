/*
 * Runs a prize wheel. The OnTurntableStart event triggers a weighted draw over the item
 * probability table and rotates the wheel to the drawn item's angle. When the tween completes, the
 * panel grants that item's prize: either gold scaled from the PipeCount handler's price or a
 * random skill upgrade. m_IsPause blocks a new draw while a spin runs, and the static
 * m_IsTurntable is set from the draw until a prize is granted.
 */
using Ixberex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SydaTia.Game;


public class TurntablePanel : UpgradeButtonHolderPanel
{
    [SerializeField]
    private Button m_CloseButton;

    [SerializeField]
    private UpgradeButton m_Upgradebutton;

    /// <summary>
    /// 转轮
    /// </summary>
    private Transform m_Turntable;
    private IntUpgradeHandler m_PriceHandler;
    private IntUpgradeHandler m_PipeCountHandler;
    private bool m_IsPause = true;
    private long m_BackGetcount;
    private int angle;
    private int m_CyclesNum = 10;
    private float m_Duration = 3f;
    /// <summary>
    /// Angle of the last landed item, subtracted from the next spin so every spin lands at the
    /// drawn angle relative to the wheel's starting pose.
    /// </summary>
    private float m_Last;

    private List<TDUpgradeItem> m_TurntableList;
    private List<WrapItem> allItems;
    private List<TDUpgradeItem> m_MiningList;
    private List<UpgradeHandler> m_UpgradeHandlerList;
    private UpgradeHandler tempHandler;

    public static bool m_IsTurntable = false;

    protected override void OnOpen()
    {
        base.OnOpen();
        OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
    }

    protected override void OnUIInit()
    {
        base.OnUIInit();
        m_Turntable = transform.Find("Turntablelist/Turntable");
        m_TurntableList = TDUpgradeItemTable.GetUpgradeItemByGroup(2);
        // The upgrade button is bound to the handler of the first group-2 upgrade item, so that
        // group must not be empty.
        m_Upgradebutton.SetUpgradeHandler(this, DataClassHandler<GameInfo>.data.GetHandlerByKey(m_TurntableList[0].key));
        m_CloseButton.onClick.AddListener(OnCloseClick);
        ItemInit();
        m_IsTurntable = false;
        m_PriceHandler = DataClassHandler<GameInfo>.data.GetHandlerByKey("StarPrice") as IntUpgradeHandler;
        m_PipeCountHandler = DataClassHandler<GameInfo>.data.GetHandlerByKey("PipeCount") as IntUpgradeHandler;
        TSingleton<EventSystem>.S.Register(EventID.OnTurntableStart, RollTurnTable);
    }

    private class WrapItem
    {
        public WrapItem(int id, string name, float rank, int angle)
        {
            this.Id = id;
            this.ItemName = name;
            this.ItemRank = rank;
            this.Angle = angle;
        }
        public int Id { get; set; }
        public string ItemName { get; set; }
        public float ItemRank { get; set; }
        public int Angle { get; set; }
    }

    private void ItemInit()
    {
        allItems = new List<WrapItem>();
        // Table ids are read from 1 to count inclusive, and each WrapItem keeps its table id for
        // the reward lookup.
        for (int i = 1; i < TDItemProbabilityTable.count+1; i++)
        {
            TDItemProbability item = TDItemProbabilityTable.GetData(i);
            allItems.Add(new WrapItem(i, item.name, item.probability, item.angle));
        }
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    private void OnCloseClick()
    {
        CloseSelfPanel();
    }

    /// <summary>
    /// 转动
    /// </summary>
    private void RollTurnTable(int key, params object[] param)
    {
        // A start while the wheel is still turning is ignored.
        if (!m_IsPause)
        {
            return;
        }
        m_IsTurntable = true;
        string res = string.Empty;
        // Each item wins with chance rank / remaining sum, so when the ranks total 100 each item
        // wins with its rank in percent. Ranks 50, 30 and 20 give 50%, then 0.5 × 30/50 = 30%,
        // then 0.5 × 0.4 × 20/20 = 20%.
        float sum = 100f;
        foreach (WrapItem item in allItems)
        {
            float roll = Random.Range(0, sum);
            if (roll <= item.ItemRank)
            {
                res = item.ItemName;
                angle = item.Angle;
                m_IsPause = true;
                Roll(item.Id, angle);
                break;
            }
            sum = sum - item.ItemRank;
        }
        // If no item is drawn, res stays empty and no spin starts.
        Debug.Log("抽奖结果为:" + res);
    }

    private void Roll(int id, int angle)
    {
        // A roll that arrives while a spin is in progress is ignored. RollTurnTable has already
        // returned in that case, so the m_IsPause it sets just before calling is already true.
        if (m_IsPause)
        {
            m_IsPause = false;
            // The wheel turns by ten laps plus the angle difference from the last landing: a last
            // angle of 90 and a new one of 200 turn it by 3600 + 110 = 3710 degrees.
            int temp = m_CyclesNum * 360 + angle;
            m_Turntable.DORotate(new Vector3(0,0,temp-m_Last), m_Duration, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                m_IsPause = true;
                // m_IsPause is cleared when the spin starts and set again here, so a new draw is
                // accepted only after the tween completes.
                m_Last = angle;
                // Only ids 1 to 10 grant a prize; any other id ends the spin with no reward and
                // leaves m_IsTurntable true.
                switch (id)
                {
                    case 1:
                        Reward(1);
                        break;
                    case 2:
                        Reward(2);
                        break;
                    case 3:
                        Reward(3);
                        break;
                    case 4:
                        Reward(4);
                        break;
                    case 5:
                        Reward(5);
                        break;
                    case 6:
                        Reward(6);
                        break;
                    case 7:
                        Reward(7);
                        break;
                    case 8:
                        Reward(8);
                        break;
                    case 9:
                        Reward(9);
                        break;
                    case 10:
                        Reward(10);
                        break;
                    default:
                        break;
                }
            });
        }
    }

    private void Reward(int id)
    {
        TDItemProbability data = TDItemProbabilityTable.GetData(id);
        if (data.addGold)
        {
            AddGold(data.goldReward);
        }
        else
        {
            SkillReward();
        }
        m_IsTurntable = false;
    }

    /// <summary>
    /// 随机奖励 1.铜板 2.技能
    /// </summary>
    private void AddGold(int count)
    {
        // The base amount is the PipeCount price divided by CalculateBonus of its effect value,
        // then multiplied by whole hundreds of count: a count of 250 multiplies by 2, and any
        // count below 100 gives 0.
        m_BackGetcount = m_PipeCountHandler.info.GetPrice() / CalculateBonus(m_PipeCountHandler.effectValue);
        m_BackGetcount = m_BackGetcount * (count / 100);
        TSingleton<FloatMessage>.S.ShowMsg("Get  $ " + ((BigInteger)m_BackGetcount).BigToShortString() + " x 2");
        // Twice the base amount is added, matching the x 2 in the message, and the ad count goes
        // up by one.
        DataClassHandler<GameInfo>.data.AddGoldCount(2 * m_BackGetcount);
        DataClassHandler<GameInfo>.data.AddAdCount();
    }

    private void SkillReward()
    {
        // With no group-1 handler below max level other than id 12 left, there is no skill prize.
        if (DataClassHandler<GameInfo>.data.GetUpgradeInfoList().TrueForAll(i => i.GetHandler().isMaxLevel || i.GetData().id == 12 || i.GetData().group != 1))
        {
            return;
        }
        tempHandler = DataClassHandler<GameInfo>.data.GetInfoHelper().GetRandomHandler();
        // Rerolls until it finds a group-1 handler that is not at max level and is not id 12.
        while (tempHandler.isMaxLevel || tempHandler.data.id == 12 || tempHandler.data.group != 1)
        {
            tempHandler = DataClassHandler<GameInfo>.data.GetInfoHelper().GetRandomHandler();
        }
        // Handlers with id 1 or 3 are raised a level and activated as skills; every other pick
        // runs its click action instead.
        if (tempHandler.data.id == 1 || tempHandler.data.id == 3)
        {
            tempHandler.info.AddItemLevel(1);
            (tempHandler as SkillHandler).ActiveSkill();
            TSingleton<FloatMessage>.S.ShowMsg("Get " + tempHandler.data.description);
        }
        else
        {
            tempHandler.ProcessClickAction(true);
            TSingleton<FloatMessage>.S.ShowMsg("Get " + tempHandler.data.description);
        }
    }

    private int CalculateBonus(int unlockValue)
    {
        // Maps 1–3 to themselves, 4–5 to 4, 6–7 to 5, and 8–20 to 5 per step above 7 plus 5, so 8
        // gives 10 and 20 gives 70; any other value gives 0.
        if (1 <= unlockValue && unlockValue <= 3)
        {
            return unlockValue;
        }
        else if (unlockValue == 4 || unlockValue == 5)
        {
            return 4;
        }
        else if (unlockValue == 6 || unlockValue == 7)
        {
            return 5;
        }
        else if (8 <= unlockValue && unlockValue <= 20)
        {
            return (unlockValue - 7) * 5 + 5;
        }
        else
            return 0;
    }
}
