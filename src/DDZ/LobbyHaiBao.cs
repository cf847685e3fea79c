/*
 * A lobby poster that can show a speech bubble with a random tip. Start finds the bubble and its
 * text, so it must run before SetTipsShow. GetTip loads the tip list for this poster's idx the
 * first time the list is empty, then picks an entry at random. SetTipsShow writes the tip and
 * shows or hides the bubble.
 */
using DDZ.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ
{
    public class LobbyHaiBao : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public UILobbyView lobby;
        List<string> tipsList = new List<string>();
        public int idx = -1;
        private Vector2 downPos = Vector2.zero;
        private GameObject qipao;
        private Text qipaoText;
        float TickTimer;
        float TickTimeValue = 2f;
        // Start is called before the first frame update
        void Start()
        {
            TickTimer = Time.realtimeSinceStartup + TickTimeValue;
            qipao = transform.Find("qipao").gameObject;
            qipaoText = qipao.transform.Find("tips_text").GetComponent<Text>();
        }
        // Update is called once per frame
        void Update()
        {
        }
        string GetTip()
        {
            // Tips are loaded only while the list is empty. idx 0 uses GloryRoadMgr; idx 1 and 2
            // use the first and second posterLayout entries. Any other idx leaves the list empty.
            if (tipsList.Count == 0) 
            {
                switch (idx)
                {
                    case 0: tipsList = MonoSingleton<GloryRoadMgr>.Instance.GetLobbyTips(); break;
                    case 1: tipsList = MonoSingleton<LobbyMgr>.Instance._hallInfo.posterLayout[0].tips; break;
                    case 2: tipsList = MonoSingleton<LobbyMgr>.Instance._hallInfo.posterLayout[1].tips; break;
                }
                if (tipsList.Count > 0)
                {
                    // Random.Range with int bounds excludes the upper bound, so the index is 0 to
                    // Count - 1.
                    var idx = UnityEngine.Random.Range(0, tipsList.Count);
                    return tipsList[idx];
                }
                return "";
            }
            var index = UnityEngine.Random.Range(0, tipsList.Count);
            return tipsList[index];
        }
        public void SetTipsShow(bool b)
        {
            var tip = GetTip();
            // With no tip, the method returns before touching the bubble, so even a call with
            // false leaves its visibility unchanged.
            if (tip == "")
            {
                return;
            }
            if (qipaoText)
            {
                qipaoText.text = tip;
            }
            GameObjectEx.SetActiveEx(qipao, b);
            TickTimer = Time.realtimeSinceStartup + TickTimeValue;
        }
        public void OnPointerDown(PointerEventData eventData)
        {
            downPos = eventData.position;
        }
        public void OnPointerUp(PointerEventData eventData)
        {
        }
    }
}
