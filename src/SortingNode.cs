/*
 * Starting this component requests a sorting pass from SortingNodeManager.
 */
using UnityEngine;

public class SortingNode : MonoBehaviour
{
	public bool needTouch = false;
	
	void Start()
	{
		SortingNodeManager.needSorting = true;
	}
}
