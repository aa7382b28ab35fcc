/*
 * Declares a MonoBehaviour with no fields or behaviour beyond a public constructor.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class TaskItemView : MonoBehaviour
    {
        public TaskItemView() { }
    }
}
