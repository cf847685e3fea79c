/*
 * Generic pool of MonoBehaviour components. The constructor clones a template a given number of
 * times under one persistent parent and parks each clone through OnRecycle. Reuse hands out a
 * queued component, creating one when the queue is empty, and records it in currentUsing; Recycle
 * returns it to the queue. IRecycleable gives pooled types the two hooks the pool calls on these
 * transitions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
namespace FmodSound
{
    /// <summary>
    /// 池子的接口
    /// </summary>
    public interface IRecycleable
    {
        void OnRecycle();
        void OnReuse();
    }

    /// <summary>
    /// 对象缓存池
    /// </summary>
    public class ObjectPool<T> where T : MonoBehaviour, IRecycleable
    {
        private ObjectPool() { }

        public ObjectPool(int _size, GameObject _moudle)
        {
            size = _size;
            container = new Queue<T>();
            moudle = _moudle;
            // typeof(T).ToString() yields the full type name, for example
            // "FmodSound.FmodSound3D_poolParent".
            parent = new GameObject(typeof(T).ToString() + "_poolParent");
            parent.transform.position = Vector3.zero;
            GameObject.DontDestroyOnLoad(parent);
            for (int i = 0; i < _size; ++i)
            {
                GameObject obj = GameObject.Instantiate(moudle);
                obj.transform.parent = parent.transform;
                var component = obj.GetComponent<T>();
                // If the template lacks T, pre-filling stops, leaving fewer than _size queued
                // components.
                if (component == null)
                    break;            
                component.OnRecycle();
                container.Enqueue(component);
            }
            currentUsing = new List<T>();
        }

        //对象池的空间大小
        private int size;

        /// <summary>
        /// 准备队列
        /// </summary>
        private Queue<T> container;

        /// <summary>
        /// 对象池的模板物体
        /// </summary>
        //需要池子管理的对象的模板，有attach script
        private GameObject moudle;
        /// <summary>
        /// 模板物体所属父节点
        /// </summary>
        private GameObject parent;

        /// <summary>
        /// 当前使用中
        /// </summary>
        public List<T> currentUsing;

        /// <summary>
        /// 复用
        /// </summary>
        public T Reuse()
        {
            //可用的过少自动增加空间大小
            if (container.Count == 0)
            {
                // A null or destroyed template is replaced by a new GameObject carrying T.
                if (moudle == null)
                {
                    moudle = new GameObject();
                    moudle.AddComponent<T>();
                }
                GameObject _obj = GameObject.Instantiate<GameObject>(moudle);
                _obj.transform.parent = parent.transform;
                var component = _obj.GetComponent<T>();//加载预设物体获取组件
                container.Enqueue(component);//把拿出来在准备队列的组件添加进去
            }
            var _component = container.Dequeue();
            _component.OnReuse();
            currentUsing.Add(_component);
            return _component;
        }

        /// <summary>
        /// 回收
        /// </summary>
        /// <param name="obj"></param>
        public void Recycle(GameObject obj)
        {
            // The object must carry T. Its component is parked and queued again whether or not it
            // was in currentUsing.
            var component = obj.GetComponent<T>();
            component.OnRecycle();
            currentUsing.Remove(component);
            container.Enqueue(component);
        }
    }

}
