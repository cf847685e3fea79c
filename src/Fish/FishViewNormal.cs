/*
 * View data for ordinary fish: a model object and a list of named actions, each keyed by a time.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fish
{
public class FishViewNormal : FishView
{
    [System.Serializable]
    public class FishAction
    {
        public float time;
        public string action;
    }

    /// <summary>
    /// Index into actions.
    /// </summary>
    protected int animIndex = 0;
    protected float serverTimeElapse;
    protected float fishEnterTime;
    public GameObject model;
    public List<FishAction> actions = new List<FishAction>();
}
}
