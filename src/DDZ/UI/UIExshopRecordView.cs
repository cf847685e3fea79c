/*
 * Lists the user's exchange records from ExchangeStoreMgr each time the window is shown. With no
 * records, a placeholder is shown whose button starts a quick game. Otherwise the record rows
 * under the scroll content are filled. Rows are reused across openings: existing children are
 * refilled, new ones are cloned from the _record_go template only when needed, and surplus rows
 * are hidden.
 */
using System;
using LitJson;
using DDZ.Bridge;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using UniFramework.Machine;
using DG.Tweening;
using DDZ.UI;

namespace DDZ.UI
{
    // 无表的页面没有逻辑层，这是不被推荐的做法
    public class UIExshopRecordView : UIAniBaseView
    {
        private Transform _no_record_trans, _get_record_trans;
        private Button _close_btn, _get_pieces_btn;

        /// <summary>
        /// 消息记录item
        /// </summary>
        private GameObject _record_go;
        private Transform _records_trans;

        /// <summary>
        /// Taken from ExchangeStoreMgr on every enable, so the list always reflects the manager's
        /// current data.
        /// </summary>
        private ExchangeStoreGetExshopRecordData exshopRecordData;//获取兑奖记录返回数据

        public override void initView()
        {
            base.initView();
            _no_record_trans = transform.Find("ContentRoot/noRecord");
            _get_record_trans = transform.Find("ContentRoot/showRecord");
            _record_go = transform.Find("ContentRoot/record").gameObject;
            _records_trans = transform.Find("ContentRoot/showRecord/Records/Viewport/Content");
            _close_btn = transform.Find("ContentRoot/bg/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            _close_btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExshopRecordView>();
            });
            // This button lives inside the no-record panel, so it can only be clicked when the
            // list is empty.
            _get_pieces_btn = _no_record_trans.Find("getPieces").GetComponent<Button>();
            _get_pieces_btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                QuickStartLogicCtrl.Instance.QuickStartBtnFunction();
                MonoSingleton<GAManager>.Instance.track("ClickExchangeRecordGetPieceButton");
            });
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            exshopRecordData = MonoSingleton<ExchangeStoreMgr>.Instance.exshopRecordData;
            RefreshRecordShow();
        }

        /// <summary>
        /// 刷新兑奖记录显示
        /// </summary>
        private void RefreshRecordShow()
        {
            // exshopRList must not be null, since Count is read with no check.
            if (exshopRecordData.exshopRList.Count > 0)
            {
                _no_record_trans.gameObject.SetActive(false);
                _get_record_trans.gameObject.SetActive(true);
                LoadRecordShow();
            }
            else
            {
                _no_record_trans.gameObject.SetActive(true);
                _get_record_trans.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 兑奖记录详情显示加载
        /// </summary>
        private void LoadRecordShow()
        {
            // Rows are matched to records by index. With 5 existing rows and 3 records, rows 0–2
            // get new data and rows 3–4 are hidden below. With 5 rows and 7 records, two clones
            // are added.
            for (int i = 0; i < exshopRecordData.exshopRList.Count; i++)
            {
                //赋值刷新
                if (i < _records_trans.childCount)
                {
                    _records_trans.GetChild(i).GetComponent<UIExshopRecordItem>().SetData(exshopRecordData.exshopRList[i]);
                    _records_trans.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    GameObject itemGo = GameObject.Instantiate(_record_go, _records_trans);
                    // The template carries no UIExshopRecordItem, so the component is added to
                    // each clone when it is made. Reused rows already have it from that moment.
                    itemGo.AddComponent<UIExshopRecordItem>().SetData(exshopRecordData.exshopRList[i]);
                    itemGo.gameObject.SetActive(true);
                }
            }

            // _record_go sits outside the content node, so it never counts among the children that
            // get hidden here.
            if (exshopRecordData.exshopRList.Count < _records_trans.childCount)
            {
                for (int i = 0; i < _records_trans.childCount; i++)
                {
                    if (i >= exshopRecordData.exshopRList.Count)
                    {
                        _records_trans.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
