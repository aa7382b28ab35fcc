using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// 列表单元基类. Defines no Unity messages: the cells define their own Awake, Update and OnDestroy.
    /// </summary>
    public class IUListItemView : MonoBehaviour
    {
    }
}
