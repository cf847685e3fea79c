using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Pair each AddListeners with RemoveListeners; Dispose covers listeners that closing alone
    /// cannot release.
    /// </summary>
    public interface IDataWatcher
    {
        /// <summary>
        /// 关联数据发生改变调用回调
        /// </summary>
        void triggerDataChange();

        /// <summary>
        /// 添加数据监听 方便在close的时候方便释放
        /// </summary>
        void AddListeners();

        /// <summary>
        /// 删除数据监听
        /// </summary>
        void RemoveListeners();

        /// <summary>
        /// 释放资源 有时候unityMessage会提前触发，在动态创建物体的时候AddListener无法释放
        /// </summary>
        void Dispose();

        /// <summary>
        /// 是否是生成器动态生成 比如paneCoder底下的某个UIBlock，可以在prfabCoder自动生成过程中动态添加
        /// </summary>
        bool isCreateByUICoder { get; set; }
    }
}
