/*
 * Plays one-shot role effect prefabs at five seat anchors and recycles them through a per-path
 * pool. A RoleEffect_PalyRoleEffect event, or InitView when data is already queued, dequeues one
 * ShowRoleEffectData from RoleEffectManager, resolves its prefab path from config, reuses a pooled
 * instance or loads a new one, parents it under the seat for Pos, and plays a matching voice line.
 * Update polls the Animators in CurPlayingList and moves finished effects back into EffectPool;
 * _StopAllEffect pools all playing effects at once and _ClearEffectPool destroys the pooled ones.
 * Handlers are registered in Awake and removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using System;
using FMOD.Studio;
using DG.Tweening;

namespace DDZ.UI
{
    /// <summary>
    /// UI视图组件模拟UIRoleEffectShowCommon
    /// </summary>
    public class UIRoleEffectShowCommon : UIBaseView
    {

        /// <summary>
        /// RegisterButton replaces this with the UIRuntimeComponents list itself, so adding,
        /// removing and the final Clear all act on that shared list object.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        public RectTransform m_OppositePos_RectTransform = null;
        public RectTransform m_LeftPos_RectTransform = null;
        public RectTransform m_RightPos_RectTransform = null;
        public RectTransform m_MyPos_RectTransform = null;
        public RectTransform m_EffectPool_RectTransform = null;
        public RectTransform m_CenterPos_RectTransform = null;

        Dictionary<int, Transform> PosDic = new Dictionary<int, Transform>(4);//按钮的位置映射
        /// <summary>
        /// Idle instances keyed by prefab path; PushInPool leaves every pooled Root inactive and
        /// parented under m_EffectPool_RectTransform.
        /// </summary>
        Dictionary<string, List<RoleEffectSingle>> EffectPool = new Dictionary<string, List<RoleEffectSingle>>();
        List<RoleEffectSingle> CurPlayingList = new List<RoleEffectSingle>();//正在播放的列表

        bool playing = false;
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Fields are filled from the runtime component list in a fixed order after Reset, so
            // the order of these assignments decides which object each field receives.
            var _runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            _runtimeComponents.Reset();

            m_OppositePos_RectTransform = _runtimeComponents.CurrentObject() as RectTransform;
            m_LeftPos_RectTransform = _runtimeComponents.CurrentObject() as RectTransform;
            m_RightPos_RectTransform = _runtimeComponents.CurrentObject() as RectTransform;
            m_MyPos_RectTransform = _runtimeComponents.CurrentObject() as RectTransform;
            m_EffectPool_RectTransform = _runtimeComponents.CurrentObject() as RectTransform;
            m_CenterPos_RectTransform = _runtimeComponents.CurrentObject() as RectTransform;
        }


        private void RegisterButton()
        {
            var _runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = _runtimeComponents.ButtonList;
            // ButtonList is now the component's own list, so the Contains check in
            // AddButtonListener finds each button and this loop never grows the list it walks.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var _mBtn = ButtonList[i];
                AddButtonListener(_mBtn);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes the current button from this
            // same list, which keeps the lower indices valid.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var _mBtn = ButtonList[i];
                RemoveButtonListener(_mBtn);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton == null)
                return;
            if (!ButtonList.Contains(mButton))
            {
                ButtonList.Add(mButton);
            }
            mButton.RemoveAllListeners();
            mButton.AddListener(OnButtonClick);
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton == null)
                return;
            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }
        protected override void Awake()
        {
            base.Awake(); 
            // InitView reads the seat RectTransforms and may start a queued effect, so those
            // fields have to be set before this call.
            InitView();
            RegisterEventHandler();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventEnum.RoleEffect_PalyRoleEffect, PlayRoleEffect); 
            EventCenter.Instance.Register(EventEnum._ClearEffectPool, ClearEffectPool);
            EventCenter.Instance.Register(EventEnum._StopAllEffect, StopAllEffect);
        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventEnum.RoleEffect_PalyRoleEffect, PlayRoleEffect); 
            EventCenter.Instance.Unregister(EventEnum._ClearEffectPool, ClearEffectPool);
            EventCenter.Instance.Unregister(EventEnum._StopAllEffect, StopAllEffect);
        }



        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
        }

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }




        public void InitView()
        {
            // Pos values from ShowRoleEffectData map to seats: 1 my, 2 right, 3 opposite, 4 left,
            // 5 center. Any other Pos makes PosDic[_data.Pos] throw KeyNotFoundException, and
            // running InitView a second time throws on these Add calls because the keys already
            // exist.
            PosDic.Add(1, m_MyPos_RectTransform);
            PosDic.Add(2, m_RightPos_RectTransform);
            PosDic.Add(3, m_OppositePos_RectTransform);
            PosDic.Add(4, m_LeftPos_RectTransform);
            PosDic.Add(5, m_CenterPos_RectTransform);

            // Effects queued before this view existed start here, but only one per call; later
            // queue entries wait for further RoleEffect_PalyRoleEffect events.
            if (MonoSingleton<RoleEffectManager>.Instance.ShowDataList.Count > 0)
            {
                PlayRoleEffect();
            }

        }
        /// <summary>
        /// Handles one queue entry per call: an empty queue is a no-op, otherwise the entry is
        /// dequeued before the config lookup, so a lookup failure logs and drops it.
        /// </summary>
        private void PlayRoleEffect()
        {
            if (MonoSingleton<RoleEffectManager>.Instance.ShowDataList.Count == 0)
            {
                return;
            }
            ShowRoleEffectData _data = MonoSingleton<RoleEffectManager>.Instance.ShowDataList.Dequeue();
            string _path;
            string[] _resNameArr;
            if (Singleton<ConfigFormMgr>.Instance.TryGetObject(_data.ConfigName, out _resNameArr, _data.RoleID, _data.ParamStr))
            {
                // The config entry yields an array of resource paths and Idx selects one; for Idx
                // 1 the second path is used, and an Idx past the end throws
                // IndexOutOfRangeException.
                _path = _resNameArr[_data.Idx];
                RoleEffectSingle _RoleEffectSingle = GetEffectOnPool(_path);
                if (_RoleEffectSingle == null)
                {
                    // No pooled instance exists for this path, so the prefab is loaded
                    // asynchronously; the callback captures _data and _path and runs the whole
                    // setup once the asset arrives.
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(_path, typeof(GameObject), (obj) => {

                        if (obj != null)
                        {
                            GameObject _gameObject = Instantiate(obj, PosDic[_data.Pos]) as GameObject;

                            _gameObject.transform.LocalNormalize(); //实例化后，重置本地坐标偏移
                            // Only seats 2, 3 and 4 are shrunk; for Pos 3 the instance ends at
                            // scale (0.8, 0.8, 0.8), while seats 1 and 5 keep the scale left after
                            // LocalNormalize.
                            if (_data.Pos < 5 && _data.Pos > 1)
                            {
                                _gameObject.transform.localScale = 0.8f * Vector3.one;
                            }
                            Animator _anim = null;
                            RoleEffectSingle _newEffectSingle = new RoleEffectSingle(_path, _anim, _gameObject);
                            // The Animator is taken from the instance root if present, otherwise
                            // from a child named "root"; with neither, Find returns null and the
                            // GetComponent call throws NullReferenceException.
                            if (_gameObject.GetComponent<Animator>())
                            {
                                _anim = _gameObject.GetComponent<Animator>();

                            }
                            else
                            {
                                _anim = _gameObject.transform.Find("root").GetComponent<Animator>();
                            }
                            _newEffectSingle.Anim = _anim;
                            CurPlayingList.Add(_newEffectSingle);
                            _gameObject.SetActiveEx(true);

                            PlayRoleEffectVoice(_data.ParamStr, _data.Idx, _data.RoleID);

                            SetAddGameObjectOrderByMax(_gameObject);


                        }
                        else
                        {
                            QDebug.LogError("资源加载失败====>>" + _data.ConfigName + " " + _data.RoleID + " " + _data.ParamStr + " " + _data.Idx);
                            QDebug.LogError("资源加载失败====>>" + _path);
                        }
                    });

                }
                else
                {
                    //设置parent,重置坐标等
                    _RoleEffectSingle.Root.transform.SetParent(PosDic[_data.Pos]);
                    _RoleEffectSingle.Root.transform.LocalNormalize();
                    if (_data.Pos < 5 && _data.Pos > 1)
                    {
                        _RoleEffectSingle.Root.transform.localScale = 0.8f * Vector3.one;
                    }
                    CurPlayingList.Add(_RoleEffectSingle);
                    _RoleEffectSingle.Root.SetActiveEx(true);
                    PlayRoleEffectVoice(_data.ParamStr, _data.Idx, _data.RoleID);
                }

            }
            else
            {
                QDebug.LogError("配置表错误====>>" + _data.ConfigName + " " + _data.RoleID + " " + _data.ParamStr);
                return;
            }
           
           
        }

        /// <summary>
        /// Chooses a voice by paramStr: "killAct" plays entry idx of the role's killBgSound list,
        /// "baojiAct" plays one of the first three baojiVoi entries, and any other value plays
        /// nothing.
        /// </summary>
        private void PlayRoleEffectVoice(string paramStr, int idx, string roleId)
        {
            string[] ConfigNameKillVoice = null;
            if (paramStr.Equals("killAct") && Singleton<ConfigFormMgr>.Instance.TryGetObject<string[]>("role", out ConfigNameKillVoice, roleId, "killBgSound"))
            {
                SoundMgr.Instance.PlayVoice(ConfigNameKillVoice[idx]);
            }
            if (paramStr.Equals("baojiAct"))
            {
                string _voice = "";
                string[] _baojiVoices;
                if (Singleton<ConfigFormMgr>.Instance.TryGetObject<string[]>("role", out _baojiVoices, roleId, "baojiVoi"))
                {
                    _voice = _baojiVoices[0];
                    // idx picks the baoji voice: 2 maps to the second entry, 3 to the third, and
                    // any other idx, such as 1, to the first.
                    if (idx == 2)
                    {
                        _voice = _baojiVoices[1];
                    }
                    else if (idx == 3)
                    {
                        _voice = _baojiVoices[2];
                    }
                    SoundMgr.Instance.PlayVoice(_voice);
                }
            }
        }

        /// <summary>
        /// Creates the path's list on first use, then parks the instance under the pool node and
        /// hides it; the same instance pushed twice would be listed twice.
        /// </summary>
        private void PushInPool(RoleEffectSingle single)
        {
            if (!EffectPool.ContainsKey(single.Path))
            {
                EffectPool.Add(single.Path, new List<RoleEffectSingle>());
            }
            single.Root.transform.parent = m_EffectPool_RectTransform;
            single.Root.SetActiveEx(false);
            EffectPool[single.Path].Add(single);
        }
        /// <summary>
        /// Returns the first idle instance for path and removes it from the pool, or null when the
        /// path has no list or the list is empty, which makes PlayRoleEffect load a new copy.
        /// </summary>
        private RoleEffectSingle GetEffectOnPool(string path)
        {
            if (!EffectPool.ContainsKey(path))
            {
                return null;
            }
            if (EffectPool[path].Count == 0)
            {
                return null;
            }
            // A pooled Root destroyed elsewhere compares equal to null under Unity's rules; that
            // entry is discarded and null returned, so the caller loads a fresh instance without
            // checking later entries.
            if (EffectPool[path][0].Root == null)
            {
                EffectPool[path].Remove(EffectPool[path][0]);
                return null;
            }
            RoleEffectSingle _RoleEffectSingle = EffectPool[path][0];
            EffectPool[path].Remove(_RoleEffectSingle);
            return _RoleEffectSingle;
        }
        private void ClearEffectPool()
        {
            // Destroys every child of the pool node and drops all pool lists; effects still
            // playing sit under seat anchors, so they survive and are pooled again when they
            // finish.
            GameCommon.DestroyAllChild(this.m_EffectPool_RectTransform.transform);
            EffectPool.Clear();
        }

        private void StopAllEffect()
        {
            // Iterates backwards because each pooled entry is removed from CurPlayingList inside
            // the loop.
            for (int i = CurPlayingList.Count - 1; i >= 0; i--)
            {
                PushInPool(CurPlayingList[i]);
                CurPlayingList.Remove(CurPlayingList[i]);
            }
            CurPlayingList.Clear();

        }


        private void Update()
        {
            if (CurPlayingList.Count == 0)
            {
                return;
            }

            for (int i = 0; i < CurPlayingList.Count; i++)
            {
                // normalizedTime above 1 on layer 0 means the current state has run past one full
                // length, at which point the effect is hidden and returned to the pool.
                if (CurPlayingList[i].Anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1)
                {
                    PushInPool(CurPlayingList[i]);
                    CurPlayingList.Remove(CurPlayingList[i]);
                }
            }
        }
    }




    /// <summary>
    /// Pooled effect record: Path is the EffectPool key, Root the instantiated prefab and Anim the
    /// Animator that Update polls for completion.
    /// </summary>
    class RoleEffectSingle
    {
        public string Path;
        Animator anim;
        GameObject root;
        public Animator Anim { get => anim; set => anim = value; }
        public GameObject Root { get => root; set => root = value; }

        public RoleEffectSingle(string path, Animator animP, GameObject obj)
        {
            this.Path = path;
            this.anim = animP;
            this.root = obj;
        }
    }


}
