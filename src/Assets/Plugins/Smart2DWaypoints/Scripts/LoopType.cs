/*
 * Defines three waypoint loop modes with explicit values 0, 1 and 2, so OneWay is the default.
 */
namespace Assets.Plugins.Smart2DWaypoints.Scripts
{
    public enum LoopType
    {
        OneWay = 0,

        Looped = 1,

        PingPong = 2
    }
}
