// Stand-in for UniFramework.Machine.StateMachine: nodes are added once and named by their class name; Run enters
// the first node, ChangeState leaves the current node and enters the named one.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniFramework.Machine
{
    public class StateMachine
    {
        private readonly Dictionary<string, IStateNode> _nodes = new Dictionary<string, IStateNode>();
        private IStateNode _curNode;

        public object Owner { get; }
        public string CurrentNode => _curNode?.GetType().FullName ?? string.Empty;
        public string PreviousNode { get; private set; } = string.Empty;

        public StateMachine(object owner) { Owner = owner; }

        public void AddNode<TNode>() where TNode : IStateNode => AddNode((IStateNode)Activator.CreateInstance(typeof(TNode), true));

        public void AddNode(IStateNode stateNode)
        {
            string nodeName = stateNode.GetType().FullName;
            if (_nodes.ContainsKey(nodeName)) { Debug.LogError($"State node already existed : {nodeName}"); return; }
            stateNode.OnCreate(this);
            _nodes.Add(nodeName, stateNode);
        }

        public void Run(string entryNode)
        {
            _curNode = TryGetNode(entryNode);
            if (_curNode == null) throw new Exception($"Not found entry node: {entryNode}");
            PreviousNode = entryNode;
            _curNode.OnEnter();
        }

        public void Update() => _curNode?.OnUpdate();

        public void ChangeState(string nodeName)
        {
            IStateNode node = TryGetNode(nodeName);
            if (node == null) { Debug.LogError($"Can not found state node : {nodeName}"); return; }
            PreviousNode = CurrentNode;
            _curNode?.OnExit();
            _curNode = node;
            _curNode.OnEnter();
        }

        public void Clear()
        {
            _nodes.Clear();
            _curNode = null;
        }

        private IStateNode TryGetNode(string nodeName)
        {
            _nodes.TryGetValue(nodeName, out IStateNode node);
            return node;
        }
    }
}
