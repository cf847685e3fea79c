// The references a prefab hands its views through UIRuntimeComponents: a placeholder's list is the one its reader
// takes, read from the reader's compiled code. When a placeholder is given a UIRuntimeComponents, the project method
// that asks for it (on the call stack) keeps it in a local (or the local it is copied into at once), a field or uses it
// at once; that list's reads give its entries in order (CurrentObject followed by `as T` or `(T)` and the field that
// takes it; a read with no use is a skipped slot), then the names asked through TryGetComponentByName and the indexes
// through TryGetComponentByIndex.
// Each entry is a blank child named after the field that takes it (or the part of that name the prefab places deeper),
// as the object, its transform or a component. A nested list (`as UIRuntimeComponents`) is given the reads of where
// it is kept; a project component in the list reads its own list when it wakes; a project component's serialized list
// is given the reads of its field. A list that its first asker does not read is the one a component on its object
// reads of its own object. A reader that names its buttons' event ids (MButtonEventID) gets one MButton an id in the
// list's ButtonList, on the entry it names after the id.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using DDZ;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>Gives a placeholder's UIRuntimeComponents, and a project component's serialized ones, the list their reader takes.</summary>
        static void HandReferences(Component c)
        {
            if (c is UIRuntimeComponents list) References.FromCaller(list);
            else if (c.GetType().Assembly == References.Game)
                for (Type t = c.GetType(); t != null && t.Assembly == References.Game; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.FieldType == typeof(UIRuntimeComponents) && f.GetValue(c) is UIRuntimeComponents own && own.m_objects?.Length == 0)
                            References.Fill(own, f);
        }
    }

    static class References
    {
        internal static readonly Assembly Game = typeof(UIRuntimeComponents).Assembly;
        static readonly Assembly Engine = typeof(GameObject).Assembly, HostAssembly = typeof(References).Assembly;
        static readonly Dictionary<short, OpCode> Codes = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => o.Value);
        static readonly Dictionary<MethodBase, Body> Bodies = new Dictionary<MethodBase, Body>();
        static readonly Dictionary<Type, object> OwnKeys = new Dictionary<Type, object>();
        static readonly MethodInfo CurrentObject = typeof(UIRuntimeComponents).GetMethod(nameof(UIRuntimeComponents.CurrentObject));

        struct Op { public int Offset; public OpCode Code; public long Arg; public object Operand; }

        sealed class Body
        {
            public MethodBase Method;
            public Op[] Ops;
        }

        /// <summary>One entry of a list: the field (or type) name, the type asked for (null: a skipped slot), where a nested list is kept.</summary>
        record struct Entry(string Name, Type Type, object Nested);

        /// <summary>Fills a list that a placeholder was just given, from the reads of the project method that asked for it.</summary>
        internal static void FromCaller(UIRuntimeComponents list)
        {
            if (list.m_objects == null || list.m_objects.Length > 0) return;
            bool inEngine = false;
            foreach (StackFrame frame in new StackTrace(false).GetFrames())
            {
                MethodBase m = frame.GetMethod();
                Assembly a = m?.DeclaringType?.Assembly;
                if (a == Engine) inEngine = true;
                else if (a == HostAssembly) { if (inEngine) return; }
                else if (a == Game)
                {
                    object key = CallerKey(Load(m), frame.GetILOffset());
                    if (Used(key)) { Fill(list, key); return; }
                    break;
                }
            }
            // Asked for first by a method that does not read it: the list that a component on this object reads of its own object.
            object own = list.GetComponents<Component>().Select(c => OwnKey(c.GetType())).FirstOrDefault(k => k != null);
            if (own != null) Fill(list, own);
        }

        /// <summary>Gives the list the entries that the reads of key ask for.</summary>
        internal static void Fill(UIRuntimeComponents list, object key)
        {
            var objects = new List<UnityEngine.Object>();
            foreach (Entry e in Reads(key)) objects.Add(Blank(list.transform, e, objects.Count));
            foreach ((object at, Type t) in Asked(key))
                if (at is string name)
                {
                    if (!objects.Any(o => o.name == name && o.GetType() == t)) objects.Add(Blank(list.transform, new Entry(name, t, null), objects.Count));
                }
                else if (at is int index && index >= 0)
                {
                    while (objects.Count <= index) objects.Add(Blank(list.transform, new Entry(null, null, null), objects.Count));
                    if (objects[index].GetType() != t && objects[index].name.StartsWith("slot")) objects[index] = Blank(list.transform, new Entry(null, t, null), index);
                }
            list.m_objects = objects.ToArray();
            Buttons(list);
        }

        /// <summary>
        /// The list's MButtons: a project component on the list's object that names its buttons' event ids (its
        /// MButtonEventID enum) is handed one MButton a member, in the order of their ids: on the entry the reader names
        /// after it (m_<id>_<type>), which takes the button's name, else on a child named after it.
        /// </summary>
        static void Buttons(UIRuntimeComponents list)
        {
            foreach (Component c in list.GetComponents<Component>())
                for (Type t = c.GetType(); t != null && t.Assembly == Game; t = t.BaseType)
                {
                    Type ids = t.GetNestedType("MButtonEventID", BindingFlags.Public | BindingFlags.NonPublic);
                    if (ids == null || !ids.IsEnum) continue;
                    foreach (object id in Enum.GetValues(ids).Cast<object>().OrderBy(Convert.ToInt32))
                    {
                        // The object the reader names after the button (its field m_<id>_<type>, or m_<Name>_<type> for an id
                        // btn_<name>) is the button, which it shows and hides.
                        string core = id.ToString().StartsWith("btn_") ? id.ToString().Substring(4) : id.ToString();
                        UnityEngine.Object named = list.m_objects.FirstOrDefault(o => o != null && (NamedAfter(o.name, id.ToString()) || NamedAfter(o.name, core))
                            && (o is GameObject || o is Component && !(o is UnityEngine.UI.Selectable && !(o is DDZ.UI.MButton)) && !(o is UIRuntimeComponents)));
                        Transform child = (named as GameObject)?.transform ?? (named as Component)?.transform;
                        if (child != null) child.name = id.ToString();
                        else
                        {
                            child = list.transform.Find(id.ToString()) ?? new GameObject(id.ToString()).transform;
                            child.SetParent(list.transform, false);
                        }
                        var button = child.GetComponent<DDZ.UI.MButton>() ?? child.gameObject.AddComponent<DDZ.UI.MButton>();
                        // A button that the reader does not take as its own MButton is no tab: the group the placeholder gave
                        // it would take its second press for a tab chosen again.
                        if (!(named is DDZ.UI.MButton)) button.mButtonGroup = null;
                        button.eventID = Convert.ToInt32(id);
                        list.ButtonList.Add(button);
                    }
                    return;
                }
        }

        /// <summary>Whether a list entry's name is m_<key>_<type>, the key's first letter in either case.</summary>
        static bool NamedAfter(string name, string key) => name.Length > key.Length + 3 && name.StartsWith("m_") && !name.Substring(key.Length + 3).Contains('_')
            && string.Equals(name.Substring(2, 1), key.Substring(0, 1), StringComparison.OrdinalIgnoreCase) && name.Substring(3, key.Length - 1) == key.Substring(1) && name[key.Length + 2] == '_';

        /// <summary>The names (TryGetComponentByName) and indexes (TryGetComponentByIndex) asked of key's list, with the types asked.</summary>
        static IEnumerable<(object at, Type type)> Asked(object key)
        {
            foreach (Body b in Scope(key))
                for (int i = 0; i < b.Ops.Length; i++)
                {
                    if (!(b.Ops[i].Operand is MethodInfo m) || m.DeclaringType != typeof(UIRuntimeComponents) || !m.IsGenericMethod) continue;
                    int arg = Array.FindLastIndex(b.Ops, i, Math.Min(i + 1, 4), o => o.Code == OpCodes.Ldstr || Constant(o) != null);
                    if (arg < 1 || !Equals(Receiver(b, arg), key)) continue;
                    yield return (b.Ops[arg].Operand as string ?? (object)Constant(b.Ops[arg]), m.GetGenericArguments()[0]);
                }
        }

        /// <summary>Whether key's list is read or asked by name or index.</summary>
        static bool Used(object key) => key != null && (Reads(key).Count > 0 || Asked(key).Any());

        static UnityEngine.Object Blank(Transform parent, Entry e, int index)
        {
            string name = e.Name ?? (e.Type == null ? "slot" + index : e.Type.Name + index);
            Transform child = Placed(parent, name) ?? parent.Find(name);
            if (child == null)
            {
                child = new GameObject(name).transform;
                child.SetParent(parent, false);
            }
            // A UI object's parts are UI objects (RectTransform), as its readers take them.
            if (parent is RectTransform && child.GetType() == typeof(Transform)) child = child.gameObject.AddComponent<RectTransform>();
            if (e.Type == null || !typeof(UnityEngine.Object).IsAssignableFrom(e.Type) || e.Type == typeof(GameObject)) return child.gameObject;
            if (typeof(Component).IsAssignableFrom(e.Type))
            {
                Component c = e.Type.IsAbstract ? null : child.GetComponent(e.Type) ?? child.gameObject.AddComponent(e.Type);
                // A scroller's cell is the template its scroller copies: not shown itself.
                if (c is DDZ.EnhancedUI.EnhancedScroller.EnhancedScrollerCellView) child.gameObject.SetActive(false);
                if (c is UIRuntimeComponents nested && e.Nested != null && nested.m_objects?.Length == 0) Fill(nested, e.Nested);
                return c != null ? c : child.gameObject;
            }
            if (e.Type.IsAbstract || e.Type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return child.gameObject;
            var asset = (UnityEngine.Object)Activator.CreateInstance(e.Type, true);
            asset.name = name;
            return asset;
        }

        /// <summary>
        /// A part of that name that the prefab places deeper under the list's object (not among a nested list's parts): it
        /// comes before a blank one beside the list.
        /// </summary>
        static Transform Placed(Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.GetComponents<UIRuntimeComponents>().Length > 0) continue;
                for (int j = 0; j < child.childCount; j++)
                    if (child.GetChild(j).name == name) return child.GetChild(j);
                if (Placed(child, name) is Transform found) return found;
            }
            return null;
        }

        /// <summary>The list's ordered reads: those of the method in scope that reads key most.</summary>
        static List<Entry> Reads(object key)
        {
            List<Entry> best = new List<Entry>();
            foreach (Body b in Scope(key))
            {
                var reads = new List<Entry>();
                for (int i = 0; i < b.Ops.Length; i++)
                    if (Equals(b.Ops[i].Operand, CurrentObject) && Equals(Receiver(b, i), key)) reads.Add(Read(b, i));
                if (reads.Count > best.Count) best = reads;
            }
            return best;
        }

        /// <summary>What a CurrentObject call at i asks for: the type it is cast to and the field that takes it.</summary>
        static Entry Read(Body b, int i)
        {
            Op[] ops = b.Ops;
            if (i + 1 >= ops.Length || ops[i + 1].Code == OpCodes.Pop) return new Entry(null, null, null);
            int j = i + 1;
            int local = Local(ops[j], OpCodes.Stloc_0, OpCodes.Stloc_S, OpCodes.Stloc);
            if (local >= 0)
            {
                // An untyped read kept in a local, then cast.
                int use = Array.FindIndex(ops, j + 1, Math.Min(8, ops.Length - j - 1), o => Local(o, OpCodes.Ldloc_0, OpCodes.Ldloc_S, OpCodes.Ldloc) == local);
                if (use < 0 || !IsCast(ops, use + 1)) return new Entry(null, typeof(GameObject), null);
                j = use + 1;
            }
            if (!IsCast(ops, j)) return new Entry(null, typeof(GameObject), null);
            var type = (Type)ops[j].Operand;
            object nested = type == typeof(UIRuntimeComponents) ? Destination(b, j + 1, ops[i].Offset) : null;
            string name = j + 1 < ops.Length && ops[j + 1].Operand is FieldInfo f && (ops[j + 1].Code == OpCodes.Stfld || ops[j + 1].Code == OpCodes.Stsfld) ? f.Name : null;
            return new Entry(name, type, nested);
        }

        static bool IsCast(Op[] ops, int j) => j < ops.Length && ops[j].Operand is Type
            && (ops[j].Code == OpCodes.Isinst || ops[j].Code == OpCodes.Castclass || ops[j].Code == OpCodes.Unbox_Any);

        /// <summary>The key of the list that the project method asks for at the IL offset: where the asking call's result is kept.</summary>
        static object CallerKey(Body b, int offset)
        {
            int k = Array.FindIndex(b.Ops, o => o.Offset >= offset);
            if (k < 0) return null;
            if (k > 0 && (ReturnsList(b.Ops[k - 1]) || TriesList(b.Ops[k - 1]))) k--;
            for (; k < b.Ops.Length && !ReturnsList(b.Ops[k]) && !TriesList(b.Ops[k]); k++)
                if (b.Ops[k].Code.FlowControl != FlowControl.Call && b.Ops[k].Code.StackBehaviourPush == StackBehaviour.Push0) return null;
            if (k >= b.Ops.Length) return null;
            object key;
            if (!TriesList(b.Ops[k])) key = Destination(b, k + 1, b.Ops[k].Offset);
            else if (b.Ops[k - 1].Operand is FieldInfo f) key = f;
            else if (b.Ops[k - 1].Code == OpCodes.Ldloca || b.Ops[k - 1].Code == OpCodes.Ldloca_S) key = (b.Method, "local", (int)b.Ops[k - 1].Arg);
            else return null;
            return Used(key) ? key : Passed(b, key) ?? key;
        }

        /// <summary>A list kept in a local and handed to a project method that reads it: that method's argument.</summary>
        static object Passed(Body b, object key)
        {
            if (!(key is ValueTuple<MethodBase, string, int> at) || at.Item2 != "local") return null;
            for (int p = 0; p < b.Ops.Length; p++)
            {
                if (Local(b.Ops[p], OpCodes.Ldloc_0, OpCodes.Ldloc_S, OpCodes.Ldloc) != at.Item3) continue;
                int q = Array.FindIndex(b.Ops, p + 1, Math.Min(16, b.Ops.Length - p - 1), o => o.Operand is MethodBase m && m.DeclaringType?.Assembly == Game
                    && m.GetParameters().Any(x => x.ParameterType == typeof(UIRuntimeComponents)));
                if (q < 0) continue;
                var callee = (MethodBase)b.Ops[q].Operand;
                int index = Array.FindIndex(callee.GetParameters(), x => x.ParameterType == typeof(UIRuntimeComponents));
                int n = index + (callee.IsStatic ? 0 : 1);
                object arg = (callee, "arg", n);
                if (Used(arg)) return arg;
                // An argument that a lambda captures is copied to its closure's field.
                Op[] ops = Load(callee).Ops;
                int copy = Array.FindIndex(ops, o => Local(o, OpCodes.Ldarg_0, OpCodes.Ldarg_S, OpCodes.Ldarg) == n);
                if (copy >= 0 && copy + 1 < ops.Length && ops[copy + 1].Code == OpCodes.Stfld && Used(ops[copy + 1].Operand)) return ops[copy + 1].Operand;
            }
            return null;
        }

        static bool TriesList(Op op) => op.Operand is MethodInfo m && m.Name == "TryGetComponent" && m.IsGenericMethod && m.GetGenericArguments()[0] == typeof(UIRuntimeComponents);

        /// <summary>The key of the list a component's own reader takes: GetComponent on its own object, kept where the reads find it.</summary>
        static object OwnKey(Type type)
        {
            if (type.Assembly != Game) return null;
            if (OwnKeys.TryGetValue(type, out object found)) return found;
            object best = null;
            int most = 0;
            for (Type t = type; t != null && t.Assembly == Game; t = t.BaseType)
                foreach (MethodBase m in Methods(t))
                {
                    Body b = Load(m);
                    for (int i = 2; i < b.Ops.Length; i++)
                    {
                        if (!ReturnsList(b.Ops[i]) || !(b.Ops[i - 1].Code == OpCodes.Ldarg_0 || b.Ops[i - 1].Operand is MethodInfo g && g.Name == "get_gameObject" && b.Ops[i - 2].Code == OpCodes.Ldarg_0)) continue;
                        object key = Destination(b, i + 1, b.Ops[i].Offset);
                        int count = Reads(key).Count;
                        if (count > most) { most = count; best = key; }
                    }
                }
            return OwnKeys[type] = best;
        }

        static bool ReturnsList(Op op) => op.Operand is MethodInfo m && m.ReturnType == typeof(UIRuntimeComponents);

        /// <summary>Where a value produced just before j is kept: a local, a field, or (used at once) the producing instruction.</summary>
        static object Destination(Body b, int j, int producer)
        {
            if (j < b.Ops.Length)
            {
                int local = Local(b.Ops[j], OpCodes.Stloc_0, OpCodes.Stloc_S, OpCodes.Stloc);
                // A local copied at once into another (`var a = list; var b = a;`) is kept in the other.
                if (local >= 0 && j + 2 < b.Ops.Length && Local(b.Ops[j + 1], OpCodes.Ldloc_0, OpCodes.Ldloc_S, OpCodes.Ldloc) == local
                    && Local(b.Ops[j + 2], OpCodes.Stloc_0, OpCodes.Stloc_S, OpCodes.Stloc) is int copy && copy >= 0)
                    local = copy;
                if (local >= 0) return (b.Method, "local", local);
                if (b.Ops[j].Operand is FieldInfo f && (b.Ops[j].Code == OpCodes.Stfld || b.Ops[j].Code == OpCodes.Stsfld)) return f;
            }
            return (b.Method, "call", producer);
        }

        /// <summary>The key of the list an instance call at i is made on: the instruction that loads it.</summary>
        static object Receiver(Body b, int i)
        {
            if (i < 1) return null;
            Op op = b.Ops[i - 1];
            int local = Local(op, OpCodes.Ldloc_0, OpCodes.Ldloc_S, OpCodes.Ldloc);
            if (local >= 0) return (b.Method, "local", local);
            int arg = Local(op, OpCodes.Ldarg_0, OpCodes.Ldarg_S, OpCodes.Ldarg);
            if (arg >= 0) return (b.Method, "arg", arg);
            if (op.Operand is FieldInfo f && (op.Code == OpCodes.Ldfld || op.Code == OpCodes.Ldsfld)) return f;
            if (ReturnsList(op)) return (b.Method, "call", op.Offset);
            if (op.Code == OpCodes.Isinst || op.Code == OpCodes.Castclass) return (b.Method, "call", i >= 2 ? b.Ops[i - 2].Offset : -1);
            return null;
        }

        /// <summary>The methods whose reads a key's list can have: its own method, or every method of a field's outermost type.</summary>
        static IEnumerable<Body> Scope(object key)
        {
            if (key is ValueTuple<MethodBase, string, int> at) return new[] { Load(at.Item1) };
            if (!(key is FieldInfo f)) return Array.Empty<Body>();
            Type outer = f.DeclaringType;
            while (outer.DeclaringType != null) outer = outer.DeclaringType;
            return Nested(outer).SelectMany(Methods).Select(Load);
        }

        static IEnumerable<Type> Nested(Type t) => new[] { t }.Concat(t.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic).SelectMany(Nested));

        static IEnumerable<MethodBase> Methods(Type t)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            return t.GetMethods(all).Cast<MethodBase>().Concat(t.GetConstructors(all));
        }

        /// <summary>The index a local or argument instruction names (short forms, .s and long), or -1.</summary>
        static int Local(Op op, OpCode first, OpCode shortForm, OpCode longForm)
        {
            if (op.Code == shortForm || op.Code == longForm) return (int)op.Arg;
            int n = op.Code.Value - first.Value;
            return op.Code.Size == 1 && n >= 0 && n <= 3 ? n : -1;
        }

        static int? Constant(Op op)
        {
            if (op.Code == OpCodes.Ldc_I4 || op.Code == OpCodes.Ldc_I4_S) return (int)op.Arg;
            int n = op.Code.Value - OpCodes.Ldc_I4_0.Value;
            return op.Code.Size == 1 && n >= 0 && n <= 8 ? n : op.Code == OpCodes.Ldc_I4_M1 ? -1 : null;
        }

        /// <summary>The method's IL as instructions, with their method, field, type and string operands resolved.</summary>
        static Body Load(MethodBase method)
        {
            if (Bodies.TryGetValue(method, out Body body)) return body;
            byte[] il = null;
            try { il = method.GetMethodBody()?.GetILAsByteArray(); } catch (Exception) { }
            il ??= Array.Empty<byte>();
            Type[] typeArgs = method.DeclaringType?.IsGenericType == true ? method.DeclaringType.GetGenericArguments() : null;
            Type[] methodArgs = method.IsGenericMethod ? method.GetGenericArguments() : null;
            var ops = new List<Op>();
            for (int i = 0; i < il.Length;)
            {
                var op = new Op { Offset = i };
                short value = il[i++];
                if (value == 0xFE) value = unchecked((short)(0xFE00 | il[i++]));
                if (!Codes.TryGetValue(value, out op.Code)) break;
                switch (op.Code.OperandType)
                {
                    case OperandType.InlineNone: break;
                    case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineVar: op.Arg = il[i]; i++; break;
                    case OperandType.ShortInlineI: op.Arg = (sbyte)il[i]; i++; break;
                    case OperandType.InlineVar: op.Arg = BitConverter.ToUInt16(il, i); i += 2; break;
                    case OperandType.InlineI8: case OperandType.InlineR: op.Arg = BitConverter.ToInt64(il, i); i += 8; break;
                    case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
                    default: op.Arg = BitConverter.ToInt32(il, i); i += 4; break;
                }
                try
                {
                    int token = (int)op.Arg;
                    op.Operand = op.Code.OperandType switch
                    {
                        OperandType.InlineMethod => method.Module.ResolveMethod(token, typeArgs, methodArgs),
                        OperandType.InlineField => method.Module.ResolveField(token, typeArgs, methodArgs),
                        OperandType.InlineType => method.Module.ResolveType(token, typeArgs, methodArgs),
                        OperandType.InlineString => method.Module.ResolveString(token),
                        _ => null,
                    };
                }
                catch (Exception) { }
                ops.Add(op);
            }
            return Bodies[method] = new Body { Method = method, Ops = ops.ToArray() };
        }
    }
}
