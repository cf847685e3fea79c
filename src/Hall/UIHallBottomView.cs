using UnityEngine;
using UnityEngine.UI;
using DDZ;
using DDZ.UI;
using QFramework;

namespace Hall
{
    /// <summary>
    /// Hall bottom bar component; Start and Update hold no logic.
    /// </summary>
    public class UIHallBottomView : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
