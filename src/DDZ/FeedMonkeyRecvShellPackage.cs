/*
 * Holds a code, an error message, reward pairs and refreshed gourd data, using the types defined
 * alongside FeedMonkeyPackageResult.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class FeedMonkeyRecvShellPackage : BaseNetReadPackage
    {
        public FeedMonkeyRecvShellPackageResult result { get; set; }
    }

    public class FeedMonkeyRecvShellPackageResult
    {
        public int code { get; set; }
        public string errMsg { get; set; }
        public List<FeedMonkeyRewardsInfo> rewards { get; set; }
        public FeedMonkeyGourdInfo gourdInfo { get; set; }
    }
}
