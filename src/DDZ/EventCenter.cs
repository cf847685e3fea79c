/*
 * Keeps one shared instance, created on first use, that holds a list of handlers per event id and
 * one timer per timer id. Dispatch matches each handler's declared parameter by reflection and
 * adapts the sent value to it, so one id can serve handlers with different signatures. Cleanup
 * empties both tables on the current instance. Destroy drops the instance, so the next Instance
 * call starts with empty tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// The card games' event bus. Listeners register a handler under an int event id; SendEvent
    /// reaches every handler registered under that id whose parameter can take the argument.
    /// Timer events run a callback every interval seconds of frame time, driven by Update, which
    /// GameMgr calls each frame.
    /// </summary>
    public class EventCenter
    {
        public delegate void EventNoneHandler();
        public delegate void EventIntHandler(int value);
        public delegate void EventStringHandler(string value);
        public delegate void EventObjectHandler(object value);

        private static EventCenter _instance;

        /// <summary>
        /// Created on first access. After Destroy, the next access creates a new instance with no
        /// handlers and no timers.
        /// </summary>
        public static EventCenter Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new EventCenter();
                return _instance;
            }
        }

        public static void Destroy()
        {
            _instance = null;
        }

        private class TimerEvent
        {
            public Action callback;
            public float interval;
            public int repeat;          // calls left; -1 repeats until removed
            public float nextTime;
        }

        private readonly Dictionary<int, List<Delegate>> _handlers = new Dictionary<int, List<Delegate>>();
        private readonly Dictionary<int, TimerEvent> _timers = new Dictionary<int, TimerEvent>();

        /// <summary>
        /// Registers a handler under an event id. Callers hand in a method (of no parameter, or of one
        /// parameter of the type the event carries) or one of the handler delegates above.
        /// </summary>
        public void Register(int id, Delegate handler)
        {
            if (handler == null)
                return;
            if (!_handlers.TryGetValue(id, out var list))
                _handlers[id] = list = new List<Delegate>();
            // Duplicates are decided by Same, so registering the same method on the same target
            // twice keeps one entry. Two lambdas with different closures count as different
            // handlers.
            if (list.FindIndex(h => Same(h, handler)) < 0)
                list.Add(handler);
        }

        public void Unregister(int id, Delegate handler)
        {
            if (handler != null && _handlers.TryGetValue(id, out var list))
                list.RemoveAll(h => Same(h, handler));
        }

        private static bool Same(Delegate a, Delegate b)
        {
            return a.Method == b.Method && Equals(a.Target, b.Target);
        }

        private static void Invoke(Delegate handler, params object[] args)
        {
            // DynamicInvoke wraps a handler's exception in TargetInvocationException. Rethrowing
            // the inner exception through ExceptionDispatchInfo keeps its own type and stack
            // trace. The exception then leaves Dispatch, so later handlers for that event are not
            // called.
            try { handler.DynamicInvoke(args); }
            catch (System.Reflection.TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        public void SendEvent(int id)
        {
            // Handlers with one parameter get that type's default value: 0 for an int, null for a
            // string or object.
            Dispatch(id, null, false);
        }

        public void SendEvent(int id, object value)
        {
            Dispatch(id, value, true);
        }

        // The same calls with the ids as other callers cast them (uint) or with the value's type named.
        public void Register(uint id, Delegate handler) => Register((int)id, handler);
        public void Unregister(uint id, Delegate handler) => Unregister((int)id, handler);
        public void SendEvent(uint id) => SendEvent((int)id);
        public void SendEvent(uint id, object value) => SendEvent((int)id, value);
        /// <summary>
        /// Boxes the value and sends it as an object. When no value is given, a reference-type T
        /// sends null and acts like SendEvent(id), while a value type sends its default, such as 0.
        /// </summary>
        public void SendEvent<T>(int id, T value = default) => SendEvent(id, (object)value);

        private void Dispatch(int id, object value, bool hasValue)
        {
            if (!_handlers.TryGetValue(id, out var list) || list.Count == 0)
                return;
            // A handler may register or unregister while the event is sent.
            foreach (var handler in list.ToArray())
            {
                // The loop runs over a copy, so a handler added during this send is first called
                // on the next send, and one removed during it is still called now. A handler with
                // no parameters always gets called.
                var parameters = handler.Method.GetParameters();
                if (parameters.Length == 0)
                {
                    Invoke(handler);
                    continue;
                }
                // The checks go in order. An instance of the parameter type is passed as is, any
                // value reaches a string parameter through ToString, and a non-string IConvertible
                // reaches a primitive parameter through Convert.ChangeType. Sending the int 5
                // gives "5" to a string handler and 5f to a float handler, while the string "5"
                // never reaches an int handler.
                Type type = parameters[0].ParameterType;
                if (!hasValue || value == null)
                    Invoke(handler, type.IsValueType ? Activator.CreateInstance(type) : null);
                else if (type.IsInstanceOfType(value))
                    Invoke(handler, value);
                else if (type == typeof(string))
                    Invoke(handler, value.ToString());
                else if (type.IsPrimitive && value is IConvertible && !(value is string))
                    Invoke(handler, Convert.ChangeType(value, type));
                // A handler whose parameter cannot take the value is not called.
            }
        }

        /// <summary>
        /// Runs callback after interval seconds, repeat times (-1: until RemoveTimerEvent). A timer
        /// sent again under the same id replaces the running one.
        /// </summary>
        public void SendTimerHandlerEvent(int id, Action callback, float interval, int repeat = -1)
        {
            // A repeat of 0 registers nothing. Negative values other than -1 also repeat until
            // removed, since only counts above 0 are decremented.
            if (callback == null || repeat == 0)
                return;
            // The first firing comes one interval from now. Storing a new TimerEvent object is
            // what lets Update tell a replaced timer from the one it replaced.
            _timers[id] = new TimerEvent { callback = callback, interval = interval, repeat = repeat, nextTime = Time.time + interval };
        }

        public void RemoveTimerEvent(int id)
        {
            _timers.Remove(id);
        }

        public void Update()
        {
            if (_timers.Count == 0)
                return;
            // Each timer fires at most once per call. nextTime moves on by interval, not from now,
            // so after a long frame a repeating timer catches up one firing per frame. The
            // Math.Max floor keeps a zero or negative interval from leaving nextTime where it was.
            float now = Time.time;
            // Iterates a copy so callbacks may add, replace or remove timers. The identity check
            // skips any entry that an earlier callback in this pass removed or replaced.
            foreach (var pair in new List<KeyValuePair<int, TimerEvent>>(_timers))
            {
                TimerEvent timer = pair.Value;
                if (now < timer.nextTime || !_timers.TryGetValue(pair.Key, out var current) || current != timer)
                    continue;
                // The count drops before the callback runs, and on the last firing the timer is
                // removed first. A callback may therefore send a new timer under its own id
                // without it being removed afterwards. A repeat of 3 fires three times.
                if (timer.repeat > 0 && --timer.repeat == 0)
                    _timers.Remove(pair.Key);
                else
                    timer.nextTime += Math.Max(timer.interval, 0.0001f);
                // An exception from a callback leaves Update, and the rest of this pass is
                // skipped.
                timer.callback();
            }
        }

        public void Cleanup()
        {
            _handlers.Clear();
            _timers.Clear();
        }

        /// <summary>
        /// The event ids come from these nested classes. Several names here and in the other
        /// classes share the value 1100, so sending under any of them reaches the handlers
        /// registered under all of them.
        /// </summary>
        public static class Event
        {
            public const int Collection_RefreshSpecificInfo = 800000238;
            public const int Collection_RefreshView = 800000239;
            public const int ConnectServer = 800000240;
            public const int Doushen_IsClickedCollectionBtn = 800000241;
            public const int RefreshHallUserDataInfo = 1100;
            public const int SKClientMessage_PaySucceedRefresh = 800000243;
            public const int UpdateUserTopAssets = 1100;
        }
        public static class EventEnum
        {
            public const int BuyPropSuccess = 30210;
            public const int CancleBuyCharging = 5121;
            public const int ChangeStoreState = 800000244;
            public const int HandBuyResult = 1303;
            public const int RefreshChouJiangBi = 800000245;
            public const int RefreshLegendWish = 800000246;
            public const int RefreshNormalCardInfo = 800000247;
            public const int RefreshUIStoreTittle = 800000248;
            public const int UpdatePopupNotice = 800000249;
            public const int UpdateUserAssets = 1100;
        }
        public static class EventID
        {
            public const int DualDanEndGuide = 800000250;
            public const int DualDanOnEnd = 800000251;
            public const int DualDanOnTurntableHide = 400038;
            public const int DualDanOnTurntableShow = 400037;
            public const int DualDanStartGuideAction2 = 400034;
            public const int DualDanStartGuideAction3 = 400035;
            public const int DualDanUnlockAllPieces = 400031;
            public const int DualDanUpdatePuzzleInfo = 400030;
        }
        public static class EventNone
        {
            public const int LoadThemePiece = 15004;
            public const int UpdateTakeTableProduct = 800000252;
        }
        public static class EventObject
        {
            public const int PlayAddExper = 800000253;
            public const int UpdateTableBuyPanel = 800000254;
        }
        public static class EventType
        {
            public const int DRAGONPALACE_BASEINFO_SUCCESS = 800001169;
            public const int DRAGONPALACE_BUYPRODUCT_SUCCESS = 800000256;
            public const int DRAGONPALACE_GETALLTASKREWARD_SUCCESS = 180032;
            public const int DRAGONPALACE_GETFREETICKET_SUCCESS = 180004;
            public const int DRAGONPALACE_GETSINGLETASKREWARD_SUCCESS = 180031;
            public const int DRAGONPALACE_HUNT_SUCCESS = 800001171;
            public const int DRAGONPALACE_REWARDINFO_TIPS = 800000258;
            public const int DRAGONPALACE_SHOPINFO_SUCCESS = 800001172;
            public const int DRAGONPALACE_TASKINFO_SUCCESS = 800001174;
            public const int DRAGONPALACE_TIGERINFO_SUCCESS = 800001173;
            public const int UI_OPENORCLOSE_WITHMODEL = 800000262;
            public const int UPDATE_USER_ASSETS_INFO = 1100;
            public const int on_new_store_select_item_info_change = 800000263;
            public const int on_store_item_use_item_change = 800000264;
            public const int ui_charge_view_close = 800000265;
            public const int ui_charge_view_pay_logic = 800000266;
        }
        public static class GameEvent
        {
            public const int BF_REWARD_GET_FOREVER = 40601;
            public const int BF_REWARD_GET_TRYOUT = 40602;
            public const int DDZGUIDE_BTN_CANT_AFFORD = 4201;
            public const int DDZGUIDE_BTN_IGNORE_FORBID = 4202;
            public const int DDZTABLE_CHANGE_CARD_SHOW_STATUS = 20130;
            public const int DDZTABLE_FAKETABLE_RE = 62001;
            public const int DDZTABLE_SHOWSELECTCARDS = 60001;
            public const int DDZTABLE_START_SUPEI = 800001438;
            public const int DDZ_TARGET_SHOW = 71400;
            public const int DDZ_UPDATE_MYPLAYER_DECORATION = 4206;
            public const int DEFORE_OPENCARD = 800000269;
            public const int JINBIBUZU_CLOSE = 800000270;
            public const int PAY_SUCC = 800000271;
            public const int QWT_SNIPER_ANCHOR_GAME_EFFECT = 49005;
            public const int QWT_SNIPER_ANCHOR_GAME_RESULT = 49004;
            public const int QWT_SNIPER_ANCHOR_RESULT = 49003;
            public const int RECONNECT_TALVARIO_2_LOBBY = 800000272;
            public const int REFRASH_RADAR_EMPTY_YES = 49020;
            public const int SHOW_BANKRUPTWINDOW = 400300;
            public const int START_NEW_GAME_TABLE_KEEP = 1311;
            public const int ST_QUICK_START_ERROR = 1312;
            public const int TO_GET_BFREWARD = 40600;
            public const int URSHOP_BUY_SERVICE_COIN = 20302;
            public const int USER_DATA_CHIP_UPDATED = 1100;
            public const int UpdateMyPlayerDecoration = 12008;
            public const int WUWANGZHAECLICKSELECTDIVERSE = 800000273;
        }
        public const int UPDATE_JCOIN = 1100;
    }
}
