/*
 * Shows background images cycled from a fixed list on two sprite renderers that cross-fade into
 * each other, and keeps both renderers on the camera, scaled by the number of gears. Init creates
 * the loader, subscribes OnGearCountUpdate to gear-count events and calls ChangeBg. ChangeBg loads
 * the next sprite, gives it to the renderers in turn and starts a fade that schedules RefreshBg,
 * which calls ChangeBg again, so the cycle keeps itself going. Update repositions the renderers
 * whenever the camera moves.
 */
using UnityEngine;
using Ixberex;
using DG.Tweening;

namespace SydaTia.Game
{
    public class BackgroundMgr : TMonoSingleton<BackgroundMgr>
    {
        /// <summary>
        /// Starts at 1 so the first ChangeBg moves it to 2 and shows "bg-3". The next call reaches
        /// 3, wraps to 0 and shows "bg-1".
        /// </summary>
        private int m_Index = 1;
        /// <summary>
        /// Counts every ChangeBg call from -1, so the first sprite goes to renderer 0 (even) and
        /// the next to renderer 1.
        /// </summary>
        private int m_SpriteIndex = -1;
        [SerializeField]
        private SpriteRenderer[] m_SpriteRendererArray;
        [SerializeField]
        private Transform m_CameraTranform;
        private string[] BgSpriteName = new string[] {
            "bg-1",
            "bg-2",
            "bg-3"
        };
        private ResLoader m_Loader;
        private UpgradeHandler m_Handler;
        private Vector3 m_LocalScale;
        private Vector3 m_LocalPosition;
        
        public BackgroundMgr() { }

        public void Init()
        {
            if (m_Loader == null)
            {
                m_Loader = ResLoader.Allocate("Background");
            }
            m_Handler = DataClassHandler<GameInfo>.data.GetHandlerByKey("GearCount");

            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnGearCountUpdate, OnGearCountUpdate);
            ChangeBg();
        }

        public void OnGearCountUpdate(int v, params object[] para)
        {
            // Update can reach this before the game data exists.
            if (DataClassHandler<GameInfo>.data == null)
            {
                return;
            }

            // Scale is gear count / 2 × 1.3: 4 gears give 2.6, and no gears give a zero scale.
            m_LocalScale = Vector3.one * (DataClassHandler<GameInfo>.data.GetGearInfoList().Count / 2f) * 1.3f;
            // The renderers follow the camera's x and y but stay at z 100.
            m_LocalPosition = new Vector3(m_CameraTranform.position.x, m_CameraTranform.position.y, 100);
            for (int i = 0; i < m_SpriteRendererArray.Length; i++)
            {
                m_SpriteRendererArray[i].transform.position = m_LocalPosition;
                m_SpriteRendererArray[i].transform.localScale = m_LocalScale;
            }

        }

        public void ChangeBg()
        {
            m_Index++;
            m_SpriteIndex++;
            if (m_Index == BgSpriteName.Length)
            {
                m_Index = 0;
            }
            Sprite bgSprite = m_Loader.LoadSync(BgSpriteName[m_Index]) as Sprite;
            // Repositions and rescales both renderers before the new sprite is shown.
            OnGearCountUpdate(0);
            if (m_SpriteIndex%2 == 0)
            {
                m_SpriteRendererArray[0].sprite = bgSprite;
                PlayFirstAnim1();
            }
            else
            {
                m_SpriteRendererArray[1].sprite = bgSprite;
                PlayFirstAnim2();
            }
            
        }

        private void RefreshBg(int v)
        {
            ChangeBg();
        }

        /// <summary>
        /// Fades renderer 0 in and renderer 1 out over 5, then schedules the next change.
        /// </summary>
        private void PlayFirstAnim1()
        {
            Sequence s = DOTween.Sequence();
            s.Append(m_SpriteRendererArray[0].DOFade(1, 5));
            // Inserting at 0 makes the fade-out run alongside the fade-in, not after it.
            s.Insert(0, m_SpriteRendererArray[1].DOFade(0, 5));
            // RefreshBg calls ChangeBg, so each change schedules the following one.
            Timer.S.Post2Scale(RefreshBg, 10);
        }

        private void PlayFirstAnim2()
        {
            Sequence s = DOTween.Sequence();
            s.Append(m_SpriteRendererArray[1].DOFade(1, 5));
            s.Insert(0, m_SpriteRendererArray[0].DOFade(0, 5));
            Timer.S.Post2Scale(RefreshBg, 10);
        }

        void Update()
        {
            // OnGearCountUpdate stores z 100, so the stored position matches only when the camera
            // itself sits at z 100.
            if (m_LocalPosition != m_CameraTranform.position)
            {
                m_LocalPosition = m_CameraTranform.position;
                OnGearCountUpdate(0);
            }
        }

    }

}
