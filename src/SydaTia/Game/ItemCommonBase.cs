/*
 * List item whose look depends on the common item type stored in GameData rather than on the
 * scratch row. SetPro reads that type, looks up its TDItemCommon row, and uses the row's isSpin
 * value to choose between a plain banner image and a Spine animation child. SetItemBgSprite
 * positions and sizes the banner first, and HandleSelfShow then turns the animation child on or
 * off and loads its skeleton by name.
 */
using System;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace SydaTia.Game
{
    public class ItemCommonBase : ListItemBase
    {
        [SerializeField] private RectTransform m_RectTrsAnimItem;
        private TDItemCommon m_TDItemCommon;
        private int m_CurItemCommonType;
        /// <summary>
        /// Cached in Awake. HandleSelfShow needs it, so Awake must run before SetPro.
        /// </summary>
        private ResLoader m_ResLoader;

        private bool isSpin;
        

        protected override void Awake()
        {
            base.Awake();
            m_ResLoader = GameplayMgr.S.ResLoader;
        }

        protected override void Start()
        {
           
        }

        /// <summary>
        /// The type read in the last SetPro; 0 until SetPro has run.
        /// </summary>
        public int CurItemCommonType
        {
            get
            {
                return m_CurItemCommonType;
            }
        }

        public override void SetPro(TDItemScratch tDItemScratch)
        {
            base.SetPro(tDItemScratch);
            m_CurItemCommonType = Ixberex.DataClassHandler<GameData>.data.m_GameCommonDate.m_ItemCommonType;
            m_TDItemCommon = TDItemCommonTable.GetData(m_CurItemCommonType);

            // isSpin is read from the row through Convert.ToBoolean, where any nonzero number
            // counts as true.
            isSpin = Convert.ToBoolean(m_TDItemCommon.isSpin);


            SetItemBgSprite();

            HandleSelfShow();
        }

        public override void HandleEventEnd()
        {
            
        }

        private void SetItemBgSprite()
        {

            // Reset on every call so that a GoldPop offset from earlier use does not carry over.
            m_RectTrsAnimItem.localPosition = Vector3.zero;

            m_ImgItemIcon.sprite = GameplayMgr.S.ResLoader.FindSprite("BannerSpritesData", TDItemScratch.img_Banner);

            if (isSpin)
            {
                switch ((ItemCommonType)m_CurItemCommonType)
                {
                    case ItemCommonType.GoldPop:
                        // GoldPop moves the animation down 20 units and gives the item a fixed 635
                        // by 480 size instead of the sprite's native size.
                        m_RectTrsAnimItem.localPosition = new Vector3(0,-20,0);
                        RectTrsSelf.sizeDelta = new Vector2(635,480);
                        break;

                    default:
                        m_ImgItemIcon.SetNativeSize();
                        break;
                }
            }
            else
            {
                m_ImgItemIcon.SetNativeSize();
            }
        }

        private void HandleSelfShow()
        {
            // The animation child is shown only for spin types.
            SetRectTrsAnimItemActive(isSpin);
            if (isSpin)
            {
                SkeletonGraphic _SkeletonGraphic = m_RectTrsAnimItem.GetComponent<SkeletonGraphic>();
                if (_SkeletonGraphic == null)
                {
                    // Adds the component on first use; later calls reuse it.
                    _SkeletonGraphic = m_RectTrsAnimItem.gameObject.AddComponent<SkeletonGraphic>();
                }

                _SkeletonGraphic.skeletonDataAsset = m_ResLoader.LoadSync(m_TDItemCommon.spinName) as SkeletonDataAsset;
                // The data asset is set before Initialize and Rebuild, so the skeleton is built
                // from the newly loaded asset; overwrite rebuilds it on a reused component too.
                _SkeletonGraphic.Initialize(true);
                _SkeletonGraphic.Rebuild(CanvasUpdate.PreRender);
                // Switches the material to the premultiplied-alpha SkeletonGraphic shader.
                _SkeletonGraphic.material.shader = Shader.Find("Spine/SkeletonGraphic (Premultiply Alpha)");
                _SkeletonGraphic.AnimationState.SetAnimation(0, "idle", true);
            }
        }

        private void SetRectTrsAnimItemActive(bool isActive)
        {
            // Calls SetActive only when the state actually changes.
            if (m_RectTrsAnimItem.gameObject.activeSelf != isActive)
            {
                m_RectTrsAnimItem.gameObject.SetActive(isActive);
            }
        }
    }
}
