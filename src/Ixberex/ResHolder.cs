namespace Ixberex
{
    /// <summary>
    /// Holds the loader of the shared resources, which stay loaded for the whole game.
    /// </summary>
    public class ResHolder : TSingleton<ResHolder>
    {
        private ResLoader m_Loader = ResLoader.Allocate("ResHolder");

        public ResLoader loader
        {
            get { return m_Loader; }
        }
    }
}
