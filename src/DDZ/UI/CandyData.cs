/*
 * Declares a MonoSingleton-based component class that has no members.
 */
using Google.Protobuf.Collections;
using UnityEngine;

namespace DDZ.UI
{
    public class CandyData : MonoSingleton<CandyData>
    {
    }
}
