/*
 * One entry in a rising feed of win messages. SetPro parents it squashed to 0.7 height at local y
 * -50. Once enabled it waits a random delay between 0 and 1.5, then fills its text and avatar from
 * a random winning-table row. It grows to full height while rising to y 0 over 2 seconds. After a
 * further delay of 1 it shrinks back to 0.7 while rising to y 50, then is recycled. Disabling
 * kills the tweens on its transform.
 */
using Ixberex;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class SingleTable : MonoBehaviour
	{
        [SerializeField]
        private GameObject m_ObjHeadBg;
        [SerializeField]
        private Text m_TxtShowWinInfo;
        [SerializeField]
        private Image m_ImgHead;
        float m_moveTime = 2f;

        private void OnEnable()
        {
            this.CallWithDelay(() => {
                HandleWinTableShow();
            }, Random.Range(0,1.5f));
        }
        private void OnDisable()
        {
            transform.DOKill(false);
        }
        /// <summary>
        /// Resets the scale, rotation and position that the previous show left behind, so a
        /// recycled entry starts from the same pose.
        /// </summary>
        public void SetPro(Transform trsParent) {
            if(!transform.gameObject.activeSelf) {
                transform.gameObject.SetActive(true);
            }
            transform.SetParent(trsParent);
            transform.localScale = new Vector3(1, 0.7f, 1);
            transform.localEulerAngles = Vector3.zero;
            transform.localPosition = new Vector3(0, -50, 0);
        }
        void HandleWinTableShow()
        {
            TDWinningTable winTable = TDWinningTableTable.GetRandomStrWin();
            if (winTable != null)
            {
                if (!m_ObjHeadBg.activeSelf)
                {
                    m_ObjHeadBg.SetActive(true);
                }
                m_TxtShowWinInfo.text = winTable.win;
                // The avatar sprite name is built from the row's name, e.g. name 3 looks up "name
                // (3)"; the image is hidden when no sprite is found.
                m_ImgHead.sprite = GameExtensions.FindSprite(TMonoSingleton<GameplayMgr>.S.ResLoader, "UserSpritesData", string.Format("name ({0})", winTable.name));
                m_ImgHead.gameObject.SetActive(m_ImgHead.sprite != null);
            }
            else
            {
                // With no row, the entry still runs its animation but shows no text and no head
                // background.
                m_TxtShowWinInfo.text = string.Empty;
                m_ObjHeadBg.SetActive(false);
            }
            transform.DOScaleY(1, m_moveTime);
            transform.DOLocalMoveY(0, m_moveTime).OnComplete(()=> {
                this.CallWithDelay(() => {
                    transform.DOScaleY(0.7f, m_moveTime);
                    transform.DOLocalMoveY(50, m_moveTime).OnComplete(() => {
                        TMonoSingleton<EntityControl>.S.Recycle(gameObject);
                    });
                    // The next entry is requested as this one starts leaving, not when it is
                    // recycled, so the two overlap on screen.
                    CreatNextWinTable();
                }, 1);
            });
        }
        void CreatNextWinTable()
        {
            TMonoSingleton<EntityControl>.S.CreatWinTable();
        }
    }
}
