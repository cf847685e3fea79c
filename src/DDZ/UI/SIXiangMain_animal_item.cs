/*
 * Displays one element of a formula row: an icon chosen by element type, a mask or particle effect
 * for its collected state, and a short highlight with a matching sound. SetData stores the type
 * and state and loads the icon, and ShowCollectAni later reuses that stored type to choose the
 * sound. Buttons from UIRuntimeComponents are wired in Awake and released in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class SIXiangMain_animal_item : DDZMonoBehaviour
    {
        #region UI

        public Image m_sixiang_icon_Image;
        public GameObject m_IconMask_GameObject;
        public GameObject m_effect_dianliang_GameObject;
        public GameObject m_UIParticle_GameObject;
        public GameObject m_kuang_GameObject;

        /// <summary>
        /// Reset precedes the five CurrentObject reads; the fields must be assigned in the same
        /// order the component lists its objects.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents mRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            mRuntimeComponents.Reset();

            m_sixiang_icon_Image = mRuntimeComponents.CurrentObject() as Image;
            m_IconMask_GameObject = mRuntimeComponents.CurrentObject() as GameObject;
            m_effect_dianliang_GameObject = mRuntimeComponents.CurrentObject() as GameObject;
            m_UIParticle_GameObject = mRuntimeComponents.CurrentObject() as GameObject;
            m_kuang_GameObject = mRuntimeComponents.CurrentObject() as GameObject;
        }
        #endregion
        
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Loops backwards over the list taken from the component; each button is already in it, so
        /// AddButtonListener only rewires listeners.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents mRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = mRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Backwards iteration keeps indices valid while RemoveButtonListener deletes entries from
        /// the same list.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if ((mButton != null))
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if ((mButton != null))
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // 重复点击
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
              
            }
        }
        
        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {
        }
        public void UnRegisterEventHandler()
        {
        }

        protected void OnDestroy()
        {
            UnRegisterButton();
        }

        public void OnAddListener()
        {
        }

        public void OnRemoveListener()
        {
        }

        public void InitView()
        {
        }

        /// <summary>
        /// Indexed by aniType to build the icon path; for example aniType 1 loads
        /// Extend/Minigame/Sixiang/Atlas/sxzp_item_3.png.
        /// </summary>
        List<string> aniList = new List<string>()
        {
            "sxzp_item_1",
            "sxzp_item_3",
            "sxzp_item_2",
            "sxzp_item_4",
        };

        /// <summary>
        /// Parallel to aniList by index, so both lists need an entry for every aniType passed to
        /// SetData.
        /// </summary>
        private List<string> soundList = new List<string>()
        {
            "zhuanPan_gui",
            "zhuanPan_hu",
            "zhuanPan_feng",
            "zhuanPan_long"
        };

        /// <summary>
        /// Kept so that ShowCollectAni plays the sound for the last type given to SetData; it is 0
        /// until SetData runs.
        /// </summary>
        private int _aniType;
        /// <summary>
        /// aniType must be 0 to 3 here, or the aniList lookup throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetData(bool getState, int aniType)
        {
            _aniType = aniType;
            SetGetState(getState);
            GameCommon.LoadImage(m_sixiang_icon_Image, "Extend/Minigame/Sixiang/Atlas/" + aniList[aniType] + ".png", ImageSizeType.None, null, false);
        }

        /// <summary>
        /// Mask and particle are always set to opposite states: an uncollected element shows the
        /// mask, a collected one shows the particle.
        /// </summary>
        public void SetGetState(bool getState)
        {
            m_IconMask_GameObject.SetActiveEx(!getState);
            m_UIParticle_GameObject.SetActiveEx(getState);
        }

        /// <summary>
        /// Invoke resolves HideCollectAni by name after one second; calling again within that
        /// second queues a second hide rather than extending the first.
        /// </summary>
        public void ShowCollectAni()
        {
            m_effect_dianliang_GameObject.SetActiveEx(true);
            SoundMgr.Instance.PlayWavVoice(soundList[_aniType], null, false);
            Invoke("HideCollectAni", 1.0f);
        }

        public void HideCollectAni()
        {
            m_effect_dianliang_GameObject.SetActiveEx(false);
        }
    }
}
