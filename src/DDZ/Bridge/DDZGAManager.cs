/*
 * Provides the funnel event name and a lazily created singleton bridge whose track call takes an
 * event type, an event id and alternating key and value strings; the launcher reports its steps
 * and errors through it.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace DDZ.Bridge
{
    public static class InEventStr
    {
        public static string Funnel = "Funnel_Step";
    }

    public class DDZGAManagerBridge
    {
        private static DDZGAManagerBridge _instance;
        public static DDZGAManagerBridge Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new DDZGAManagerBridge();
                return _instance;
            }
        }

        public void track(INEventType type, string eventID, params string[] values)
        {
        }
        
    }
}
