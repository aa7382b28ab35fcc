/*
 * List item that adds no behavior of its own: Awake, Init and SetPro defer to ListItemBase, and
 * Start is left empty.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ItemFreeToken : ListItemBase
    {
        [SerializeField] Text m_TxtWinToken;

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void Start()
        {

        }

        protected override void Init()
        {
            base.Init();
        }
        

        public override void SetPro(TDItemScratch tDItemScratch)
        {
            base.SetPro(tDItemScratch);
        }
    }
}
