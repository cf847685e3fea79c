/*
 * A serializable list of float weights. EdgeCount is their count and is 0 while the list is null,
 * and setting Weights swaps the list reference instead of copying the entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    [Serializable]
    public class PolygonImageEdge
    {
        public int EdgeCount
        {
            get
            {
                if (null == this.m_Weights)
                {
                    return 0;
                }
                return this.m_Weights.Count;
            }
        }

        [SerializeField]
        private List<float> m_Weights;
        public List<float> Weights
        {
            get { return this.m_Weights; }
            set { this.m_Weights = value; }
        }
    }
}
