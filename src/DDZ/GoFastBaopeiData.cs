/*
 * Plain holder for three public baopei values, with no logic.
 */
using UnityEngine;

namespace DDZ
{
public class GoFastBaopeiData
{
    public long baopeiLostCoin;
    public long baopeiLastTimes;
    public int baopeiCloseSeconds;
}
}
