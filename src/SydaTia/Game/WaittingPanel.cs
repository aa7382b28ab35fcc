/*
 * Shows a loading image that, from UI initialisation on, turns once every 5 seconds and repeats
 * without end, since a loop count of -1 loops the tween indefinitely.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;


namespace SydaTia.Game
{
    public class WaittingPanel : AbstractPanel
    {
        [SerializeField]
        private Image m_ImgLoading;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_ImgLoading.transform.DOLocalRotate(new Vector3(0,0,360),5,RotateMode.FastBeyond360).SetLoops(-1);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        private void OnClickClose()
        {
        }
    }
}
