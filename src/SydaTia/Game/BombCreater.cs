using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Drops a bomb into the catch game on each expiry.
    /// </summary>
    public class BombCreater : TimeCreater
    {
        public BombCreater(float time) : base(time)
        {
        }

        public override void Create()
        {
            GameObject bomb = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("BombItem");
            CatchGamePanel panel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.CatchGoldPanel) as CatchGamePanel;
            panel.AddGoldItem(bomb);
        }
    }
}
