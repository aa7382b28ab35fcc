/*
 * Simulation control that holds five edge transforms set in the Unity inspector; its StartSimulate
 * is empty, so starting the simulation changes nothing here.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class EdgeControl : ISimulateControl
    {
        [SerializeField] private Transform m_EdgeRoot;
        [SerializeField] private Transform m_LeftEdge;
        [SerializeField] private Transform m_RightEdge;
        [SerializeField] private Transform m_TopEdge;
        [SerializeField] private Transform m_BottomEdge;

        public override void StartSimulate()
        {

        }
    }
}
