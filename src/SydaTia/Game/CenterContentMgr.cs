/*
 * Builds the horizontal list of item entries for an area and keeps track of the entry nearest the
 * viewport centre. CreatItemToList recycles the current entries, reads the area's item list from
 * the game data and creates one pooled object per entry through CreatItem2List, keeping
 * m_ListItemBase in display order; AddScratchItem2List can later append one more. After a rebuild
 * the list is hidden off-screen behind a waiting panel for 0.3 s, then scrolled back to the left
 * end and recentred. GetCurPercent turns the centre entry's position into a 0 to 1 horizontal
 * scroll fraction, and recomputes m_CurCenterIndex from world positions on every call.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
using System.Collections;
using System.Collections.Generic;

namespace SydaTia.Game
{
    /// <summary>
    /// ItemCotent 页面管理类
    /// </summary>
    public class CenterContentMgr : TMonoSingleton<CenterContentMgr>
    {
        [SerializeField]
        private ScrollRect m_ScrollRect;

        [Header("MaxLieSum+Order")]
        //每个界面内容的父类
        [SerializeField]
        private RectTransform m_RectTrsContent;
        private HorizontalLayoutGroup m_ContentHorizontalLayoutGroup;
        /// <summary>
        /// Taken from the root canvas's CanvasScaler reference resolution in Init. GetCurPercent
        /// uses it as the viewport width, so Init must run before any percent is computed.
        /// </summary>
        private float m_CanvasResolutionX;

        [SerializeField]
        private ScrollRectCtrl m_ScrollRectCtrl;
        //算坐标时用到的layout
        [SerializeField]
        private RectTransform m_RecTrsLayout;
        //中心点坐标
        [SerializeField]
        private RectTransform m_RecCenterPos;

        private ListItemBase listItemBese;
        /// <summary>
        /// Index into m_ListItemBase of the entry nearest m_RecCenterPos. Only CalcuCurcenterIndex
        /// writes it. TriggerCenterEvent checks it against the list size because the list can
        /// shrink after it was set.
        /// </summary>
        private int m_CurCenterIndex;

        /// <summary>
        /// Entries in display order. Entries are inserted at the position passed to CreatItem2List,
        /// which is also the position given to SetPro, so a list index matches that entry's
        /// position.
        /// </summary>
        List<ListItemBase> m_ListItemBase = new List<ListItemBase>();
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // GetCurPercent reads this layout group's padding and spacing, so it must be fetched
            // here before any centring.
            m_ContentHorizontalLayoutGroup = m_RectTrsContent.GetComponent<HorizontalLayoutGroup>();
            //实际分辨率
            m_CanvasResolutionX = TMonoSingleton<UIMgr>.S.uiRoot.rootCanvas.transform.GetComponent<CanvasScaler>().referenceResolution.x;

            //创建告知界面
            CreatItemToList(ItemAreaType.ScratchArea);
    

            m_ScrollRectCtrl.OnInit();
        }

        public void SetVisable(bool visable)
        {
            // Hides the list by moving the scroll control far off-screen on local x rather than
            // deactivating it, so its objects stay active while hidden.
            m_ScrollRectCtrl.transform.SetLocalX(visable ? 0 : -10000);
        }

        /// <summary>
        /// True opens the waiting panel and hides the list. False closes the waiting panel, resets
        /// the scroll to the left end, recentres the target entry and shows the list again.
        /// </summary>
        void LoadContent(bool isLoad)
        {
            if (isLoad)
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.WaittingPanel);
                SetVisable(false);
            }
            else
            {
                TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.WaittingPanel);
                SetInitScrollNormalPos();
                HandleItemMove2Center();
                SetVisable(true);
            }
        }

        #region 生成Item 生成Item在List中的坐标的控制类
        /// <summary>
        /// 根据显示界面  分别生成控制类
        /// </summary>
        /// <param name="itemAreaType"></param>
        public void CreatItemToList(ItemAreaType itemAreaType)
        {
            // The previous area's pooled objects are returned and the list is emptied first, so
            // the new entries are inserted from index 0.
            SingleRecycleObj();

            List<ItemCotentInfo> listItemCotent = DataClassHandler<GameData>.data.m_ItemContentDate.GetListItemContent(itemAreaType);
            for (int i = 0; i < listItemCotent.Count; i++)
            {
                // Entries are created in data order with i as their list position, so each list
                // index equals its data index.
                CreatItem2List(listItemCotent[i].ItemId, (byte)itemAreaType, listItemCotent[i].m_byteShowStyle, i);
            }

            HandleItemMove2Center();
            // The list stays hidden behind the waiting panel for 0.3 s after the items are
            // created. The delayed call then resets and recentres it through LoadContent(false).
            LoadContent(true);
            GameExtensions.CallWithDelay(this, () =>
            {
                LoadContent(false);
            }, 0.3f);
        }
        /// <summary>
        /// 遍历表格生成每一个itemScratch对应的控制类并生成
        /// 根据显示界面  添加生成Item控制类
        /// </summary>
        public void CreatItem2List(int itemId, byte itemAreaType, byte itemShowStyle, int curInListIndex)
        {
            TDItemScratch tDItemScratch = TDItemScratchTable.GetData(itemId);
            // An unknown style gives an empty name, which is passed to the entity lookup as it is.
            string objName = GetobjbyType(itemShowStyle);
            GameObject itemGo = TMonoSingleton<EntityControl>.S.GetObjByName(objName);
            itemGo.transform.SetParent(GetParentTrs(itemAreaType));
            // listItemBese is a shared field that is overwritten on every call. Here it only
            // carries the new entry through the rest of this method.
            listItemBese = itemGo.GetComponent<ListItemBase>();

            // A mismatch with the table only logs an error. The passed style is still used both
            // for the object and for SetPro.
            if (tDItemScratch.showStyle != itemShowStyle)
            {
                Log.e("ItemShowStyle枚举与itemScratch表中的duiying展示数据不一致  itemShowStyle= " + itemShowStyle + " tDItemScratch.showStyle= " + tDItemScratch.showStyle);
            }

            //有序插入itemBase
            m_ListItemBase.Insert(curInListIndex, listItemBese);
            // The insert above runs before SetPro. curInListIndex must not exceed the current
            // count, or List.Insert throws ArgumentOutOfRangeException.
            listItemBese.SetPro(tDItemScratch, itemAreaType, itemShowStyle, curInListIndex);
        }
        /// <summary>
        /// 获取类型
        /// </summary>
        private string GetobjbyType(byte itemShowStyle)
        {
            string itemObjName = string.Empty;
            // Each known style maps to an object name equal to the enum member's name. Any other
            // value logs an error and returns the empty string.
            switch ((ItemShowStyle)itemShowStyle)
            {
                case ItemShowStyle.ItemBannerSmall:
                    itemObjName = "ItemBannerSmall";
                    break;
                case ItemShowStyle.ItemBannerBig:
                    itemObjName = "ItemBannerBig";
                    break;
                case ItemShowStyle.ItemTicketOne:
                    itemObjName = "ItemTicketOne";
                    break;
                case ItemShowStyle.ItemTicketTwo:
                    itemObjName = "ItemTicketTwo";
                    break;
                case ItemShowStyle.ItemFreeToken:
                    itemObjName = "ItemFreeToken";
                    break;
                case ItemShowStyle.ItemLotteryTicket:
                    itemObjName = "ItemLotteryTicket";
                    break;
                case ItemShowStyle.ItemEveryDay:
                    itemObjName = "ItemEveryDay";
                    break;
                case ItemShowStyle.ItemSpread:
                    itemObjName = "ItemSpread";
                    break;
                case ItemShowStyle.ItemLuckySpin:
                    itemObjName = "ItemLuckySpin";
                    break;
                case ItemShowStyle.ItemAdBig:
                    itemObjName = "ItemAdBig";
                    break;
                case ItemShowStyle.ItemAdShowCD:
                    itemObjName = "ItemAdShowCD";
                    break;
                case ItemShowStyle.ItemGrandTotal:
                    itemObjName = "ItemGrandTotal";
                    break;
                case ItemShowStyle.ItemCommon:
                    itemObjName = "ItemCommon";
                    break;
                case ItemShowStyle.ItemFlopCard:
                    itemObjName = "ItemFlopCard";
                    break;
                default:
                    Log.e("ItemShowStyle = " + itemShowStyle);
                    break;
            }
            return itemObjName;
        }
        /// <summary>
        /// 获取不同界面的父节点
        /// </summary>
        private RectTransform GetParentTrs(byte itemAreaType)
        {
            // Every area type, and any other value, resolves to m_RectTrsContent.
            switch ((ItemAreaType)itemAreaType)
            {
                case ItemAreaType.ScratchArea:
                    return m_RectTrsContent;
                case ItemAreaType.SmallGameArea:
                    return m_RectTrsContent;
                case ItemAreaType.LuckySpinArea:
                    return m_RectTrsContent;
                case ItemAreaType.LottoArea:
                    return m_RectTrsContent;
                default:
                    return m_RectTrsContent;
            }
        }

        #endregion

        #region 控制类相关
        public ListItemBase GetSizeCanChangeItem()
        {
            return null;
        }
        /// <summary>
        /// 回收src引用对象
        /// </summary>
        void SingleRecycleObj()
        {
            // Iterating from the end keeps the remaining indices valid even if an item's
            // RecycleSelf removes it from this list through RemoveListItem. Clear then drops
            // whatever is left.
            for (int i = m_ListItemBase.Count - 1; i >= 0; i--)
            {
                m_ListItemBase[i].RecycleSelf();
            }

            m_ListItemBase.Clear();
        }
        /// <summary>
        /// 移除对象
        /// </summary>
        public void RemoveListItem(ListItemBase listItemBase)
        {
            // An entry that is not in the list is ignored. Remove drops only the first match.
            if (m_ListItemBase.Contains(listItemBase))
            {
                m_ListItemBase.Remove(listItemBase);
            }
        }
        #endregion


        #region Item切换和滑动生成相关
        /// <summary>
        /// 添加一项
        /// </summary>
        /// <param name="itemShowStyle"></param>
        /// <param name="itemAreaType"></param>
        /// <param name="itemIndex"></param>
        public void AddScratchItem2List(ItemShowStyle itemShowStyle, ItemAreaType itemAreaType, int itemIndex)
        {
            // This method only appends. The list must already hold entries and itemIndex must
            // equal its count; otherwise a warning is logged and nothing is created. For example,
            // with 4 entries only itemIndex 4 is accepted.
            if (m_ListItemBase.Count == 0 || m_ListItemBase.Count != itemIndex)
            {
                Log.w(" m_ListItemBase.Count  = " + m_ListItemBase.Count + "  itemIndex= " + itemIndex);
                return;
            }

            // The content table is indexed by area type minus one, so area values start at 1 here;
            // area 2 reads row 1.
            int itemId = DataClassHandler<GameData>.data.m_ItemContentDate.m_LstItemContent[(byte)itemAreaType - 1][itemIndex].ItemId;
            CreatItem2List(itemId, (byte)itemAreaType, (byte)itemShowStyle, itemIndex);


            //刷新界面
            RefrashLayout();
        }

        public void SetInitScrollNormalPos()
        {
            // 0 is the left end of a horizontal ScrollRect.
            m_ScrollRect.horizontalNormalizedPosition = 0;
        }
        public void RefrashLayout()
        {
            StartCoroutine(IERefrashLayout());
        }

        /// <summary>
        /// Waits for two end-of-frame points, forces a rebuild of m_RecTrsLayout and then
        /// recentres, so the centring uses the rebuilt sizes and positions that include the new
        /// entry.
        /// </summary>
        private IEnumerator IERefrashLayout()
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_RecTrsLayout);
            HandleItemMove2Center();
        }

        /// <summary>
        /// 让目标Item移动到中心点
        /// </summary>
        public void HandleItemMove2Center()
        {
            m_ScrollRectCtrl.CalTargetPrecent();
        }
        /// <summary>
        /// 触发中心点Item的按钮事件
        /// </summary>
        public void TriggerCenterEvent()
        {
            // Skipped when the centre index is past the end of the list, for example after entries
            // were removed, or when the entry is null.
            if (m_ListItemBase.Count > m_CurCenterIndex && m_ListItemBase[m_CurCenterIndex] != null)
            {
                m_ListItemBase[m_CurCenterIndex].TriggerCurItemBtnEvent();
            }

        }
        /// <summary>
        /// 计算中心点的Itembase
        /// </summary>
        public float GetCurPercent()
        {
            // With no entries there is nothing to centre on, so 0 is returned after logging an
            // error.
            if (m_ListItemBase.Count == 0)
            {
                Log.e("m_ListItemBase  == 0");
                return 0;
            }

            //除去必要的padding + 总间隔
            float horizontalSum = -m_CanvasResolutionX + m_ContentHorizontalLayoutGroup.padding.left;
            horizontalSum += m_ContentHorizontalLayoutGroup.padding.right;
            // horizontalSum ends up as the total content width (both paddings, every gap and every
            // entry width) minus the canvas width, which is how far the content can scroll.
            horizontalSum += (m_ListItemBase.Count - 1) * m_ContentHorizontalLayoutGroup.spacing;

            //累加计算相对于左边的距离
            for (int i = 0; i < m_ListItemBase.Count; i++)
            {
                horizontalSum += m_ListItemBase[i].RectAnchorXSize;
            }

            // The centre index is refreshed from the current world positions before it is used.
            CalcuCurcenterIndex();
            //算到中间值
            float targetHorizontal = -m_CanvasResolutionX * 0.5f + m_ListItemBase[0].RectAnchorXSize * 0.5f;
            targetHorizontal += m_ContentHorizontalLayoutGroup.padding.left;

            if (m_CurCenterIndex > 0)
            {
                for (int i = 1; i <= m_CurCenterIndex; i++)
                {
                    //累加点到传入点
                    targetHorizontal += m_ListItemBase[i - 1].RectAnchorXSize * 0.5f;
                    targetHorizontal += m_ListItemBase[i].RectAnchorXSize * 0.5f;
                    targetHorizontal += m_ContentHorizontalLayoutGroup.spacing;
                }

                //容错判断
                if (horizontalSum > 0)
                {
                    // Clamping keeps the fraction within 0 to 1. For index 2 in that example the
                    // target of 1540 becomes 1440, giving 1.
                    targetHorizontal = Mathf.Clamp(targetHorizontal, 0, horizontalSum);
                }
            }

            //容错判断
            if (horizontalSum <= 0 || targetHorizontal < 0)
            {
                // Content no wider than the viewport, or a centre entry near the left end, gives
                // 0. Index 0 in the example yields a target of -100.
                return 0;
            }

            return targetHorizontal / horizontalSum;
        }

        /// <summary>
        /// 计算当前显示第几项
        /// </summary>
        public void CalcuCurcenterIndex()
        {
            //用坐标计算距离，获取Index值
            int calcuOrder = 0;
            // Only entries closer than 10000 world units can be chosen; if none is, index 0 is
            // kept. The <= test lets a later entry win a tie.
            float nearLength = 10000;

            for (int i = 0; i < m_ListItemBase.Count; i++)
            {
                float length = Vector3.Distance(m_RecCenterPos.position, m_ListItemBase[i].transform.position);
                if (length <= nearLength)
                {
                    nearLength = length;
                    calcuOrder = i;
                }
            }

            m_CurCenterIndex = calcuOrder;
            // Listeners receive a 1-based position and the entry count, for example 2 and 5 for
            // the second of five entries.
            TSingleton<EventSystem>.S.Send(EventID.OnCenterItemChange, m_CurCenterIndex + 1, m_ListItemBase.Count);
        }

        #endregion
    }
}
