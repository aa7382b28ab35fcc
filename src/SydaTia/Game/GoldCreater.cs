using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Drops a gift into the catch game on each expiry.
    /// </summary>
    public class GoldCreater : TimeCreater
    {
        public GoldCreater(float time) : base(time)
        {
        }

        public override void Create()
        {
            GameObject gold = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("GoldItemPool");
            CatchGamePanel panel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.CatchGoldPanel) as CatchGamePanel;
            panel.AddGoldItem(gold);
        }
    }
}
