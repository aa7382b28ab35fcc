/*
 * Puts a hand marker over a target transform given when the panel opens, shifts it by a local
 * offset, and, when a move-to offset is set, loops a linear one-second tween from there toward
 * that offset. OnPanelOpen reads up to four args in order (target, offset, move-to offset,
 * animation name) and then calls UpdateUI, which moves the hand only when the target's x or y
 * differs from the last placed position.
 */
using Ixberex;
using UnityEngine;
using DG.Tweening;


public class GuideSpineHandPanel : AbstractPanel
{
	[SerializeField]
    private Transform m_Hand;
    [SerializeField]
    protected Vector3 m_OffsetPos;
    private Transform m_Target; 
    private string m_SpineAnimName;

    [SerializeField]
    protected float m_FlySpeed = 500;
    [SerializeField]
    protected Vector3 m_MoveToPos = new Vector3(0, 15, 0);
    // NaN until the first move, so a first target at the origin still places the hand.
    protected Vector3 m_OldPos = new Vector3(float.NaN, float.NaN, float.NaN);
    protected override void OnPanelOpen(params object[] args)
    {
        // With no args the stored target and offsets keep their previous values and nothing is
        // redrawn.
        if (args.Length == 0)
            return;
        // A first argument that is not a Transform gives null, and UpdateUI then returns without
        // moving the hand.
        m_Target = args[0] as Transform;

        if (args.Length > 1)
            m_OffsetPos = (Vector3)args[1];

        if (args.Length > 2)
            m_MoveToPos = (Vector3)args[2];
        if(args.Length>3)
        m_SpineAnimName = (string)args[3];
        UpdateUI();

    }


    private void UpdateUI()
    {
        if (m_Target == null)
        {
            return;
        }

        Vector3 pos = GetHandPos();

        // Only x and y are compared, so a target that moves only in z does not reposition the
        // hand.
        if (pos.x != m_OldPos.x || pos.y != m_OldPos.y)
        {
            m_Hand.position = pos;

            // The offset is added in local space after the world position is set, so it follows
            // the parent's scale and rotation.
            Vector3 localPosition = m_Hand.localPosition + m_OffsetPos;
            m_Hand.localPosition = localPosition;

            // Stops the running loop without completing it, so tweens do not stack when the target
            // moves.
            m_Hand.transform.DOKill(false);
            if (m_MoveToPos != Vector3.zero)
            {
                // SetLoops(-1) repeats forever, restarting each time; with (0, 15, 0) the hand
                // climbs 15 local units in one second, then jumps back and climbs again.
                m_Hand.transform.DOLocalMove(localPosition + m_MoveToPos, 1f).SetEase(Ease.Linear).SetLoops(-1);
            }
            m_OldPos = pos;
        }
    }
    private Vector3 GetHandPos()
    {
        return m_Target.position;
    }
}
