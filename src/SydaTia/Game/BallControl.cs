/*
 * Simulation control that keeps inspector-assigned ball born positions; its StartSimulate override
 * has an empty body.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class BallControl : ISimulateControl
    {
        [SerializeField]
        private Transform[] m_BallBornPositionArray;
        public override void StartSimulate()
        {
        }
    }
}
