/*
 * Runs a 30-second catch mini-game. OnOpen resets the score and the time, then a coroutine shows a
 * 3-2-1 countdown. After the countdown, StartGame creates gold and bomb creators, which Update
 * ticks while m_IsStart is true, and starts a one-second timer that counts m_Time down. Touch-down
 * moves the player horizontally within ±m_CriticalValue and turns it to face the direction of
 * travel. AddScore and PlayerColloderbomb change the score. EndGame turns the score into tokens,
 * stops the timer, and after 1.7 s adds the daily cash and opens the reward popup.
 */
using DG.Tweening;
using HedgehogTeam.EasyTouch;
using Ixberex;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace SydaTia.Game
{
    public class CatchGamePanel : AbstractAnimPanel
    {
        #region UI相关
        [SerializeField]
        private Text m_TxtCountdown;

        [SerializeField]
        private Text m_TxtScore;

        [SerializeField]
        private Text m_TxtTime;

        [SerializeField]
        private CatchPlayer m_Player;

        [SerializeField]
        private RectTransform m_RectTrsMove;

        [SerializeField]
        private RectTransform m_RectTrsGiftParent;

        [SerializeField]
        private RectTransform m_RectTrsCriticalPos;
        #endregion

        /// <summary>
        /// Five one-second steps give 5 s before play starts; the first blank entry, at index 3,
        /// triggers the "Go" banner.
        /// </summary>
        private string[] m_StrCountdowns = new string[]
        {
            "3",
            "2",
            "1",
            string.Empty,
            string.Empty,
        };

        /// <summary>
        /// Gates the creators, the touch handlers and the timer-driven play; it is false during the
        /// countdown and after the end.
        /// </summary>
        private bool m_IsStart;

        private GameObjectPool m_GameObjectPool;
        private ResLoader m_Loader;

        private GoldCreater m_GoldCreater;
        private BombCreater m_BombCreater;

        private int m_Score;

        private int MAX_GAME_TIME = 30;
        private int m_Time;

        private int m_CountTimer;

        private float m_GestureFoward;
        private float m_V3LastSelfPosX;
        /// <summary>
        /// Half-width of the movement range, read once from the marker's x at init; the player is
        /// clamped to ±this value.
        /// </summary>
        private float m_CriticalValue;

        /// <summary>
        /// Read-only view of m_IsStart.
        /// </summary>
        public bool GameIsStart { get { return m_IsStart; } }

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_Loader = ResLoader.Allocate();
            GameObject goldItemRes = m_Loader.LoadSync("GoldItem") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("GoldItemPool", goldItemRes, -1, 5);
            goldItemRes = m_Loader.LoadSync("BombItem") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("BombItem", goldItemRes, 1 * 5, 2);

            m_Player.Init(this);

            // Subscribes to static EasyTouch events; each handler returns early unless the game is
            // running.
            HedgehogTeam.EasyTouch.EasyTouch.On_TouchDown += OnTouhchDown;
            HedgehogTeam.EasyTouch.EasyTouch.On_TouchUp += On_TouchUp;
            HedgehogTeam.EasyTouch.EasyTouch.On_TouchStart += On_TouchStart;
            m_RectTrsMove.gameObject.SetActive(false);
            // Seeds the last x from the player's current position, so the first touch measures
            // movement from where the player stands.
            m_V3LastSelfPosX = m_Player.transform.localPosition.x;
            m_CriticalValue = m_RectTrsCriticalPos.localPosition.x;
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            TMonoSingleton<AudioMgr>.S.PlayBg("effect_catch_bg", true);

            m_Score = 0;
            m_Time = MAX_GAME_TIME;
            UpdateScore();
            UpdateTime();

            // Keeps touches and creators idle until the countdown coroutine sets this flag.
            m_IsStart = false;
            m_TxtCountdown.gameObject.SetActive(false);
            ShowCountDown();

            m_Player.PlayAnim(CatchPlayerAnim.idle);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        public void PlayerColloderbomb()
        {
            // A bomb costs 10 points, and the score never goes below 0; for example, 4 becomes 0.
            m_Score -= 10;
            m_Score = m_Score < 0 ? 0 : m_Score;
            UpdateScore();
        }

        /// <summary>
        /// 開始倒數
        /// </summary>
        private void ShowCountDown()
        {
            m_TxtCountdown.gameObject.SetActive(true);
            StartCoroutine(ChangeCountdownText());
        }

        private IEnumerator ChangeCountdownText()
        {
            for (int i = 0; i < m_StrCountdowns.Length; i++)
            {
                m_TxtCountdown.text = m_StrCountdowns[i];
                if (i == 3)
                {
                    HandleImgLRMove("ChristmasGo");
                }
                yield return new WaitForSeconds(1.0f);
            }

            m_TxtCountdown.gameObject.SetActive(false);
            // The flag is set before StartGame, so the first Update after that already ticks the
            // new creators.
            m_IsStart = true;
            StartGame();
        }

        private void HandleImgLRMove(string imgName)
        {
            Image image = m_RectTrsMove.GetComponent<Image>();
            if (image != null)
            {
                image.sprite = TMonoSingleton<GameplayMgr>.S.ResLoader.FindSprite("ChristmasSpritesData", imgName);
                image.SetNativeSize();
            }

            // The banner slides in from -800 to 0 in 0.3 s, holds for 1 s, then leaves to 800 in
            // 0.3 s: 1.6 s in all.
            m_RectTrsMove.localPosition = new Vector3(-800, 23, 0);
            m_RectTrsMove.gameObject.SetActive(true);
            DOTween.Sequence().Append(m_RectTrsMove.DOLocalMoveX(0, 0.3f)).AppendInterval(1.0f).Append(m_RectTrsMove.DOLocalMoveX(800, 0.3f)).OnComplete(() =>
            {
                m_RectTrsMove.gameObject.SetActive(false);
            });

        }

        /// <summary>
        /// 開始遊戲
        /// </summary>
        private void StartGame()
        {
            AutoCreateGold();
            // ReduceTime runs every second; the timer id is kept so EndGame can cancel it.
            m_CountTimer = TMonoSingleton<Timer>.S.Post2Really(ReduceTime, 1.0f, -1);


        }

        private void ReduceTime(int time)
        {
            // Starting from 30, the 30th call reaches 0, clamps there, ends the game and then
            // shows 0.
            m_Time--;
            if (m_Time <= 0)
            {
                m_Time = 0;
                EndGame();
            }
            UpdateTime();
        }

        private void EndGame()
        {
            AudioMgr.S.PlaySound("effect_catch_timeout");

            // Tokens are score × 20 × rate, truncated; for example, 15 × 20 × 1.5 = 450. The
            // SyncToken result is what gets credited and recorded.
            int earnTokens = (int)(m_Score * 20 * PlayerInfoMgr.GetTokenRate());
            earnTokens = PlayerInfoMgr.SyncToken(earnTokens);
            PlayerInfoMgr.AddTokens(earnTokens);
            PlayerInfoMgr.AddStatement(FromType.Surprise, 0, earnTokens);
            TMonoSingleton<Timer>.S.Cancel(m_CountTimer);
            // Stops ticking the creators and handling touches; items already falling keep falling.
            m_IsStart = false;

            HandleImgLRMove("ChristmasTimeOut");

            // The 1.7 s delay outlasts the 1.6 s timeout banner before the popup opens.
            this.CallWithDelay(() =>
            {
                AudioMgr.S.PlayBg("bg_main", true);

                float cashRate = 0f;
                TDAsdt asdt = TDAsdtTable.GetData(DataClassHandler<GameData>.data.m_PlayDayCount);
                if (asdt != null)
                {
                    // The rate is looked up with today's count before it is incremented, so the
                    // first game of the day uses count 0.
                    cashRate = asdt.GetCatchCashByCount(DataClassHandler<GameData>.data.m_RecordDate.m_CatchToday);
                }
                // When no table row exists for the day count, cashRate stays 0 and no cash is
                // added, but the daily count is still incremented.
                if (cashRate > 0)
                    PlayerInfoMgr.AddCash(cashRate);
                DataClassHandler<GameData>.data.m_RecordDate.m_CatchToday++;
                DataClassHandler<GameData>.data.m_RecordDate.SetDataDirty();
                UIMgr.S.OpenPanel(UIID.CommonPopPanel, this, PopType.Reward, earnTokens, cashRate, null, true);
            }, 1.7f);
        }

        private void Update()
        {
            float deltaTime = Time.deltaTime;
            if (m_IsStart)
            {
                // The creators are null until the first StartGame.
                if (m_GoldCreater != null)
                {
                    m_GoldCreater.Tick(deltaTime);
                }
                if (m_BombCreater != null)
                {
                    m_BombCreater.Tick(deltaTime);
                }
            }
        }

        private void AutoCreateGold()
        {
            // New creators are built on each start, replacing any from an earlier round.
            m_GoldCreater = new GoldCreater(0.20f);
            m_BombCreater = new BombCreater(5);
        }

        public void AddGoldItem(GameObject gold)
        {
            gold.transform.SetParent(m_RectTrsGiftParent);
            gold.transform.localScale = Vector3.one;
            gold.transform.localEulerAngles = Vector3.zero;
            // Each gift spawns at a random x between -300 and 300 at y 600; its velocity is zeroed
            // so a pooled object does not keep speed from an earlier fall.
            gold.transform.localPosition = new Vector3(RandomHelper.Range(-300, 300), 600, 0);
            gold.GetComponent<Rigidbody>().useGravity = true;
            gold.GetComponent<Rigidbody>().velocity = Vector3.zero;

            Image image = gold.GetComponent<Image>();
            if (image != null)
            {
                string name = "ChristmasGift0" + RandomHelper.Range(1, 8);
                image.sprite = TMonoSingleton<GameplayMgr>.S.ResLoader.FindSprite("ChristmasSpritesData", name);
                image.SetNativeSize();
            }

            Vector2 size = gold.GetComponent<RectTransform>().sizeDelta;
            // The collider is sized to the native size of the chosen sprite, so hit areas match
            // each gift's image.
            gold.GetComponent<BoxCollider>().size = new Vector3(size.x, size.y, 1);
        }

        public void AddScore(int score)
        {
            m_Score += score;
            UpdateScore();
        }

        private void UpdateScore()
        {
            m_TxtScore.text = m_Score.ToString();
        }

        private void UpdateTime()
        {
            m_TxtTime.text = m_Time.ToString();
        }

        private void On_TouchStart(Gesture gesture)
        {
            if (m_IsStart)
            {
                m_Player.PlayAnim(CatchPlayerAnim.run);
            }
        }

        private void On_TouchUp(Gesture gesture)
        {
            if (m_IsStart)
            {
                m_Player.PlayAnim(CatchPlayerAnim.idle);
            }
        }

        private Vector2 tempPos;
        private void OnTouhchDown(Gesture gesture)
        {
            if (!m_IsStart)
            {
                return;
            }
            if (gesture != null)
            {

                // Converts the touch to the panel's local space; with a critical value of 250, a
                // touch at x 400 clamps to 250 and one at x -400 clamps to -250.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(this.rectTransform(), gesture.position, GetComponent<Canvas>().worldCamera, out tempPos);
                float posX = tempPos.x;
                posX = posX > m_CriticalValue ? m_CriticalValue : posX;
                posX = posX < -m_CriticalValue ? -m_CriticalValue : posX;

                m_Player.transform.SetLocalX(posX);
                // The change from the last x decides which way the player faces.
                HnadlePlayerFoward(posX - m_V3LastSelfPosX);
                m_V3LastSelfPosX = posX;
            }
        }

        private void HnadlePlayerFoward(float gestureFoward)
        {
            if (gestureFoward == 0)
            {
                return;
            }
            // m_GestureFoward holds 180 after a right move and 0 after a left move. The product is
            // negative on a reversal and 0 while the value is 0, so moving right from 0 turns the
            // player to 180, while every left move re-applies 0.
            if (gestureFoward * m_GestureFoward <= 0)
            {
                m_GestureFoward = gestureFoward > 0 ? 180 : 0;
                // Stops any unfinished turn before the new one starts.
                m_Player.transform.DOKill();
                m_Player.transform.DOLocalRotate(new Vector3(1f, m_GestureFoward, 1f), 0.05f, RotateMode.Fast);
            }
        }
    }
}
