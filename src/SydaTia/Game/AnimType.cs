/*
 * Defines byte-backed animation ids; AnimNone is 0 and the other members count up from 1.
 */
namespace SydaTia.Game
{
    public enum AnimType : byte
    {
        AnimNone,

        Anim1,

        Anim2,

        Anim3,

        Anim1_1,

        Anim1_2,

        Anim1_3,

        Anim2_1,

        Anim2_2,

        Anim2_3
    }
}
