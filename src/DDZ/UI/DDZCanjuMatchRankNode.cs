/*
 * A rank row that sets itself up on first use: SetShow runs Init, which looks up both texts only
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZCanjuMatchRankNode : MonoBehaviour
    {
        private Text _nameText;
        private Text _levelText;

        private bool _isInit = false;

        void Init()
        {
            if (_isInit)
            {
                return;
            }
            
            _isInit = true;
            _nameText = transform.Find("name").GetComponent<Text>();
            _levelText = transform.Find("level").GetComponent<Text>();
        }
        
        public void SetShow(int rank, string userName, string curLevel)
        {
            Init();
            // Rank 3 with userName "name" shows "3. name".
            _nameText.text = rank + ". " + userName;
            _levelText.text = curLevel;
        }
    }
}
