/*
 * A Timeline marker that stores an event name and a parameter string.
 */
using System;
using UnityEngine;
using UnityEngine.Timeline;

[Serializable]
public class EventMaker : Marker
{
    [SerializeField]
    public string EventName = string.Empty;

    [SerializeField]
    public string EventParam = string.Empty;
}
