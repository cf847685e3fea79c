/*
 * Shows a task list in an EnhancedScroller and a product grid, both filled from YearMonsterMgr.
 * Init must run first: it marks the view as initialised in the manager, makes this object the
 * scroller's delegate and finds the product container. Each enable asks the manager for task info.
 * Each YEARMONSTER_TASK_VIEW_UPDATE received while enabled starts two coroutines, which load their
 * cell prefab on first use and then reload the scroller or refill the product children.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    public class UIYearMonsterBaozhuView : MonoBehaviour, IEnhancedScrollerDelegate
    {
        /// <summary>
        /// Height returned for every task cell by GetCellViewSize.
        /// </summary>
        private int CELL_HEIGHT = 83;
        private string cellPrefabPath = "UI/Prefabs/View/YearMonster/UIYearMonsterTaskCell.prefab";
        //左侧滚动列表
        private EnhancedScroller scrollList;
        private GameObject cellPrefab;
        private EnhancedScrollerCellView enCellViewComponent;
        //右侧商品栏
        private Transform productListLayout;
        private string productPrefabPath = "UI/Prefabs/View/YearMonster/UIYearMonsterProductCell.prefab";
        private GameObject productPrefab;

        public void Init()
        {
            MonoSingleton<YearMonsterMgr>.Instance.IsViewBaozhuInitOver = true;
            //init left
            scrollList = transform.Find("RightContent/ScrollView1").GetComponent<EnhancedScroller>();
            scrollList.Delegate = this;
            //init right
            productListLayout = transform.Find("RightContent/ScrollView2/Viewport/Content");
        }

        public void SetVisibile(bool isVisible)
        {
            this.gameObject.SetActiveEx(isVisible);
        }

        void OnEnable()
        {
            EventCenter.Instance.Register(EventID.YEARMONSTER_TASK_VIEW_UPDATE, UpdateTaskData);
            MonoSingleton<YearMonsterMgr>.Instance.RequestTaskInfo();
        }

        void OnDisable()
        {
            EventCenter.Instance.Unregister(EventID.YEARMONSTER_TASK_VIEW_UPDATE, UpdateTaskData);
        }

        //数据更新
        private void UpdateTaskData()
        {
            GameCommon.ColorDebug("tester say 更新数据");
            StartCoroutine(UpdateScrollListView());
            StartCoroutine(InitProductListView());
        }

        //刷新左侧滚动列表
        private IEnumerator UpdateScrollListView()
        {
            // The prefab is loaded once and cached; until the load callback stores its cell view
            // component, GetNumberOfCells reports zero, so the scroller builds no cells.
            if (cellPrefab == null)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(cellPrefabPath, typeof(GameObject),
                    pref =>
                    {
                        cellPrefab = pref as GameObject;
                        if (cellPrefab == null)
                            return;

                        enCellViewComponent = cellPrefab.GetComponent<EnhancedScrollerCellView>();
                        // The first ReloadData runs inside the load callback, after the component
                        // is cached; a load that yields no GameObject returns early and leaves the
                        // list empty.
                        scrollList.ReloadData();
                    });
            }
            else
            {
                scrollList.ReloadData();
            }
        }

        //设置左侧滚动列表所有的单元格
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            if (enCellViewComponent == null)
                return 0;
            List<YearMonsterTaskItem> task = MonoSingleton<YearMonsterMgr>.Instance.GetTaskList();
            if (task.Count > 0)
            {
                return task.Count;
            }
            return 0;
        }

        //设置左侧滚动列表Cell尺寸
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return CELL_HEIGHT;
        }

        //设置左侧列表View
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The scroller is given the prefab's cell view component, and the result is cast to
            // UIYearMonsterTaskCell; a prefab with a different cell type gives null, which is
            // returned as is.
            UIYearMonsterTaskCell cellView = scroller.GetCellView(enCellViewComponent) as UIYearMonsterTaskCell;
            if (cellView != null)
            {

                cellView.name = string.Format("Cell{0}", dataIndex);
                // Any exception from the task lookup or SetData, such as an index beyond the
                // current list, is caught and logged with the cell index, and the cell is still
                // returned with its previous contents.
                try
                {
                    List<YearMonsterTaskItem> task = MonoSingleton<YearMonsterMgr>.Instance.GetTaskList();
                    cellView.SetData(task[dataIndex]);

                }
                catch (System.Exception e)
                {
                    QDebug.LogError("GetCellView cellIndex= " + cellIndex);
                }
            }
            return cellView;
        }

        //刷新右侧商品列表
        private IEnumerator InitProductListView()
        {
            if (productPrefab == null)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(productPrefabPath, typeof(GameObject), pref =>
                 {
                     productPrefab = pref as GameObject;
                     if (productPrefab == null)
                         return;
                     UpdateProductListView();
                 });
            }
            else
            {
                UpdateProductListView();
            }
        }

        /// <summary>
        /// Matches the container's child count to the product count, then binds each child in
        /// order. Example: 3 children and 5 products instantiate 2 more; 5 children and 3 products
        /// destroy the first 2 children, leaving 3 to rebind.
        /// </summary>
        private void UpdateProductListView()
        {
            int preChildCount = productListLayout.childCount;
            List<YearMonsterProductItem> productList = MonoSingleton<YearMonsterMgr>.Instance.GetProductList();
            int cellNum = productList.Count;
            if (preChildCount < cellNum)
            {
                for (var i = 0; i < cellNum - preChildCount; i++)
                {
                    GameObject.Instantiate(productPrefab, productListLayout);
                }
            }
            else if (preChildCount > cellNum)
            {
                for (var i = 0; i < preChildCount - cellNum; i++)
                {
                    // DestroyImmediate removes the child at once, so GetChild(0) reaches a new
                    // child on each pass and the binding loop below sees exactly cellNum children;
                    // Destroy would keep the old children until the end of the frame.
                    GameObject.DestroyImmediate(productListLayout.GetChild(0).gameObject);
                }
            }

            for (int i = 0; i < cellNum; i++)
            {
                var child = productListLayout.GetChild(i).gameObject;
                child.SetActiveEx(true);
                // Children are bound by position, so child i shows productList[i].
                child.TryAddComponent<UIYearMonsterProductCell>().SetData(productList[i]);
            }
        }
    }
}
