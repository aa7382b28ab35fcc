using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Weekly sign-in state. Nothing in this program signs, so the sign panel is never due.
    /// </summary>
    public class SignSystem : TSingleton<SignSystem>
    {
        public WeekSignState weekSignState = new WeekSignState();

        public class WeekSignState
        {
            public bool isSignAble = false;
        }
    }
}
