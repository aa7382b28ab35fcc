/*
 * Snaps a horizontal scroll view to the centred item after a drag. OnInit must be called to
 * subscribe to value changes. On every change CenterContentMgr recomputes the centred index. After
 * a drag ends, once horizontal speed drops below 500, the view tweens to CenterContentMgr's
 * current percent over 0.3 seconds and the flag is cleared.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Ixberex;
using DG.Tweening;

namespace SydaTia.Game
{
    public class ScrollRectCtrl : MonoBehaviour, IBeginDragHandler, IEndDragHandler {
        [SerializeField]
        protected ScrollRect m_ScrollRect;

        private bool m_IsEndDrag;

        public void OnInit() {
            m_ScrollRect.onValueChanged.AddListener(OnValueChanged);
        }

        void OnValueChanged(Vector2 pos) {            
            if (m_IsEndDrag) {
                HandleTargetItem();
            }
            TMonoSingleton<CenterContentMgr>.S.CalcuCurcenterIndex();
        }

        void HandleTargetItem() {
            // Only the x speed is checked, so the snap waits until the fling has slowed below 500.
            if (Mathf.Abs(m_ScrollRect.velocity.x) < 500) {
                CalTargetPrecent();
                m_IsEndDrag = false;
            }
        }
        public void OnBeginDrag(PointerEventData eventData) {
            m_IsEndDrag = false;
        }

        public void OnEndDrag(PointerEventData eventData) {
            // The flag is set after this check, so even an immediate snap leaves it true, and the
            // next value change, such as the snap tween's own movement, runs the check again.
            HandleTargetItem();
            m_IsEndDrag = true;
        }

        public void CalTargetPrecent() {
            float percent = TMonoSingleton<CenterContentMgr>.S.GetCurPercent();
            Move2Target(percent);
        }

        protected void Move2Target(float target) {
            DoTweenExtend.DoScrollHorizontal(m_ScrollRect, target, 0.3f);
        }
      }
}
