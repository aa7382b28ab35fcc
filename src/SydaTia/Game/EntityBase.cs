namespace SydaTia.Game
{
    /// <summary>
    /// Entity ticked by EntityMgr; the id is given on registration.
    /// </summary>
    public class EntityBase
    {
        public int EntityID { get; set; }

        public virtual void Tick(float deltaTime)
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
