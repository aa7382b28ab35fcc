/*
 * Data record whose constructor hooks each instance to the PlayerInfoMgr dirty recorder.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class ItemInfo
        :IDataClass
    {
        public int a = 0;
        public int b = -1;
        public string ADStateOverTick;

        public ItemInfo()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

    }


}
