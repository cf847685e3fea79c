/*
 * Defines the exchange response envelope, with action, activity id, error fields and an
 * ExchangeResult, plus a result that holds a list of rewards to show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Newtonsoft.Json;

namespace DDZ.UI
{
    public class ExchangeReturnResult
    {
        public string action { get; set; }
        public string actId { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public ExchangeResult result { get; set; }
    }

    public class ShowRewardsResult
    {
        public List<Reward> rewards { get; set; }
    }
}
