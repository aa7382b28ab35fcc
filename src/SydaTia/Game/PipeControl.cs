/*
 * Drives stone production from a fixed column of pipes. StartSimulate builds 20 Pipe instances,
 * posts AllocateBall to the Timer with a value from the StoneProduction handler, and activates as
 * many pipes as PipeCount allows. Later StoneProduction and over-production events re-post the
 * timer, and PipeCount updates activate the newest pipe. AllocateBall asks the pipes for stones
 * and parents each one returned under m_StockRoot, holding back while the stock is overloaded.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class PipeControl : ISimulateControl
    {
        [SerializeField] private Transform m_StockRoot;
        [SerializeField] private Transform m_PipeRoot;

        /// <summary>
        /// Vertical gap between pipes; pipes alternate between the two X start positions, with even
        /// indexes on the left.
        /// </summary>
        private const float PipeDistance = 11f;
        private const float LeftPipeStartPositionX = -11f;
        private const float RightPipeStartPositionX = -6.95f;

        /// <summary>
        /// Each new pipe first adds PipeDistance, so pipe 0 sits at Y 21, pipe 1 at 32 and pipe 2
        /// at 43.
        /// </summary>
        private float m_NextPipePositionY = 10f;

        private List<Pipe> m_PipeList = new List<Pipe>();

        private FloatUpgradeHandler m_SpeedHandelr;
        private IntUpgradeHandler m_ActivePipeHandler;
        private int m_CancledID;
        private bool m_IsOverLoad = false;
        /// <summary>
        /// Static and shared by every instance; SetDelay changes it, but the new scale only applies
        /// the next time OnAllocateSpeedUpdate re-posts the timer.
        /// </summary>
        private static float s_DelayScale = 1f;

        public static void SetDelay(bool supermode)
        {
            // Super mode halves the value passed to the Timer, so 2 becomes 1.
            if (supermode)
            {
                s_DelayScale = 0.5f;
            }
            else
            {
                s_DelayScale = 1f;
            }
        }

        public override void StartSimulate()
        {
            InitPipe();
            // This first post is cancelled at once by the OnAllocateSpeedUpdate call below, which
            // re-posts with the handler's value.
            m_CancledID = TMonoSingleton<Timer>.S.Post2Scale(AllocateBall, 1, -1);
            m_SpeedHandelr = DataClassHandler<GameInfo>.data.GetHandlerByKey("StoneProduction") as FloatUpgradeHandler;
            m_SpeedHandelr.On_ValueUpdateEvent += OnAllocateSpeedUpdate;
            OnAllocateSpeedUpdate();
            // AllocateBall reads m_ActivePipeHandler, so this assignment has to come before the
            // direct AllocateBall call in ActiveAvaliablePipe.
            m_ActivePipeHandler = DataClassHandler<GameInfo>.data.GetHandlerByKey("PipeCount") as IntUpgradeHandler;
            m_ActivePipeHandler.On_ValueUpdateEvent += OnActiveNewPipe;
            TSingleton<EventSystem>.S.Register(EventID.OnOverProductionSpeedChange, OverProductionSpeed);
            ActiveAvaliablePipe();
        }

        private void OverProductionSpeed(int key, params object[] param)
        {
            OnAllocateSpeedUpdate();
        }

        private void OnAllocateSpeedUpdate()
        {
            float value = m_SpeedHandelr.effectValue * s_DelayScale;
            // -1 means nothing is pending; cancelling the old post before making a new one leaves
            // a single AllocateBall post from this control.
            if (m_CancledID != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_CancledID);
                m_CancledID = -1;
            }
            m_CancledID = TMonoSingleton<Timer>.S.Post2Scale(AllocateBall, value, -1);
        }

        private void OnActiveNewPipe()
        {
            // PipeCount is a count, so the newest pipe sits at count minus one: raising it to 4
            // activates pipe 3. The value must stay between 1 and 20 to index m_PipeList.
            int id = m_ActivePipeHandler.effectValue - 1;
            ActiveTargetPipe(id);
        }

        private void InitPipe()
        {
            ResLoader loader = ResLoader.Allocate();
            var prefabAsset = loader.LoadSync("Pipe") as GameObject;
            // All 20 pipes are built whatever PipeCount says.
            int count = 20;
            for (int i = 0; i < count; i++)
            {
                var newObj = GameObject.Instantiate(prefabAsset, m_PipeRoot);
                Pipe pipe = newObj.GetComponent<Pipe>();
                if (pipe == null)
                {
                    i--;
                    return;
                }
                pipe.InitPipe(i);
                m_NextPipePositionY += PipeDistance;
                pipe.transform.SetParent(m_PipeRoot);
                Vector3 position;
                if (i % 2 == 1)
                {
                    position = new Vector3(RightPipeStartPositionX, m_NextPipePositionY);
                }
                else
                {
                    position = new Vector3(LeftPipeStartPositionX, m_NextPipePositionY);
                }
                pipe.transform.position = position;
                m_PipeList.Add(pipe);
            }
        }

        private void ActiveAvaliablePipe()
        {
            int count = m_ActivePipeHandler.effectValue;
            for (int i = 0; i < count; i++)
            {
                ActiveTargetPipe(i);
            }
            // Allocates once right away instead of waiting for the first timer callback.
            AllocateBall(0);
        }

        private void ActiveTargetPipe(int id)
        {
            m_PipeList[id].StartAllocateBall();
        }

        private void AllocateBall(int v)
        {
            // Hysteresis: with 3 active pipes, allocation stops once m_StockRoot holds 30 or more
            // stones and resumes only after it drops to 15 or fewer.
            if (m_IsOverLoad)
            {
                if (m_StockRoot.childCount <= m_ActivePipeHandler.effectValue * 5)
                {
                    m_IsOverLoad = false;
                }
                else
                {
                    return;
                }
            }
            if (m_StockRoot.childCount >= m_ActivePipeHandler.effectValue * 10)
            {
                m_IsOverLoad = true;
                return;
            }
            // Asks all 20 pipes, not just the active ones; a pipe that returns null adds nothing.
            for (int i = 0; i < 20; i++)
            {
                var stone = m_PipeList[i].AllocateBall();
                if (stone != null)
                {
                    stone.SetParent(m_StockRoot);
                }
            }
        }

        private void SecondAllocateBall(int v)
        {
            for (int i = 0; i < 20; i++)
            {
                var stone = m_PipeList[i].AllocateBall();
                if (stone != null)
                {
                    stone.SetParent(m_StockRoot);
                }
            }
        }
    }
}
