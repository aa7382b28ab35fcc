/*
 * When the module awakes, it runs the shared resource holder's loader synchronously, so loading
 * finishes before the call returns.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class CommonResModule : AbstractModule
    {
        public CommonResModule()
        {
        }
        protected override void OnComAwake()
        {
            TSingleton<ResHolder>.S.loader.LoadSync();
        }
        private void HolderCommondAudio()
        {
        }
    }
}
