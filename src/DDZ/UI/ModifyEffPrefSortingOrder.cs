/*
 * Shifts the sorting order of every ParticleSystemRenderer under this object by a shared base
 * value. Each renderer keeps its authored order as a relative offset. Awake records the original
 * orders once, and OnEnable and SetBaseSortingOrder then reapply base plus original.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ.UI
{
    public class ModifyEffPrefSortingOrder : MonoBehaviour
    {
        private int baseSortingOrder;
        private ParticleSystemRenderer[] renders;
        private List<int> oldSortingOrderList;

        private void Awake()
        {
            oldSortingOrderList = new List<int>();
            renders = GetComponentsInChildren<ParticleSystemRenderer>();
            for (int i = 0; i < renders.Length; i++)
            {
                oldSortingOrderList.Add(renders[i].sortingOrder);
            }
        }

        private void OnEnable()
        {
            UpdateParticleSystemSortingOrder();
        }

        private void UpdateParticleSystemSortingOrder()
        {
            for (int i = 0; i < renders.Length; i++)
            {
                // Because the stored originals are added each time, changes replace rather than
                // accumulate; an original order of 3 with base 100 gives 103, and a later base of
                // 200 gives 203, not 303.
                renders[i].sortingOrder = this.baseSortingOrder + this.oldSortingOrderList[i];
            }
        }

        public void SetBaseSortingOrder(int order)
        {
            baseSortingOrder = order;
            UpdateParticleSystemSortingOrder();
        }
    }
}
