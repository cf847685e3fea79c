/*
 * Assigns Popup-layer sorting orders in hierarchy order whenever a SortingNode has started.
 * LateUpdate runs one pass per request, walking main_canvas and then UIManager depth-first.
 * Traversal pushes onto a stack whether each node was a SortingNode, and Handle numbers renderers
 * and canvases with a counter that grows across the whole pass.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SortingNodeManager : MonoBehaviour
{
	public static bool needSorting;

	private Stack<bool> hierarchy = new Stack<bool>();

	private int sortingOrder = 0;

	private GameObject mainCanvas;
	private GameObject UIManager;

	private void LateUpdate()
	{
		if (!needSorting)
			return;

		// Cleared before the pass, so several nodes starting in one frame cause a single pass.
		needSorting = false;

		// The counter restarts each pass: the first node sorted gets 1, the next gets 2, and so
		// on.
		sortingOrder = 1;
		if (mainCanvas == null)
			mainCanvas = GameObject.Find("main_canvas");
		if(UIManager == null)
			UIManager = GameObject.Find("UIManager");

		if (mainCanvas != null)
			Traversal(mainCanvas.transform);
		if (UIManager != null)
			Traversal(UIManager.transform);
	}

	private void Traversal(Transform root)
	{
		// 当前节点是否要PushLayer
		var canvasGo = Handle(ref root);

		// Pushed after Handle, so a node's own result affects only its descendants.
		hierarchy.Push(canvasGo);

		// 遍历子节点的排序
		int childCount = root.childCount;
		for (int i = 0; i < childCount; i++)
		{
			Transform child = root.GetChild(i);
			Traversal(child);
		}

		hierarchy.Pop();
	}

	///<summary>
	///由于Canvas渲染顺序的问题 会导致动态图集显示错乱的问题，尽量少挂Canvas上来
	///处理一个结点时的处理逻辑
	///
	/// 如果结点为Canvas结点 那么其修改排序层级
	/// 如果结点不是Canvas 那么如果其对象有为Popup的Canvas那么不做修改
	///								如果其对象挂有Renderer(Sprite/Particle/...)， 那么修改其的排序
	///</summary>
	private bool Handle(ref Transform child)
	{
		var sortingNode = child.GetComponent<SortingNode>();
		if (sortingNode == null)
		{
			var render = child.GetComponent<ParticleSystem>();
			// A particle system without a SortingNode is sorted only when some ancestor is a
			// SortingNode.
			if (hierarchy.Contains(true) && render != null)
			{
			    var particleRenderer = child.GetComponent<Renderer>();
			    particleRenderer.sortingLayerName = "Popup";
			    particleRenderer.sortingOrder = sortingOrder++;
			}

			return false;
		}

		// 如果当前节点上挂有 Renderer组件直接设置徘徊序显示
		// Sprinte  SprinteRender   ParticleSystem const
		var renderer = sortingNode.GetComponent<Renderer>();
		if (renderer != null)
		{
			renderer.sortingLayerName = "Popup";
			renderer.sortingOrder = sortingOrder++;
			return true;
		}

		// 不是UI结点则监听该对象的Canvas组件，如果没有添加一个
		var canvas = sortingNode.GetComponent<Canvas>();
		if (canvas == null)
		{
			canvas = sortingNode.gameObject.AddComponent<Canvas>();
			child = sortingNode.transform;
		}
		
		canvas.overrideSorting = true;
		// Canvases already on MessageBox keep their layer and order but still override sorting.
		if (canvas.sortingLayerName != "MessageBox")
		{
			canvas.sortingLayerName = "Popup";
			canvas.sortingOrder = sortingOrder++;
		}

		if (sortingNode.needTouch && sortingNode.GetComponent<GraphicRaycaster>() == null)
			sortingNode.gameObject.AddComponent<GraphicRaycaster>();
		return true;
	}
}
