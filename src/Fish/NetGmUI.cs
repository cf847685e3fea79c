/*
 * Handles the buttons of a debug console panel: clearing the input field, hiding the whole panel,
 * and collapsing or restoring its contents.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Fish
{
    public class NetGmUI : MonoBehaviour
    {
        /// <summary>
        /// Starts true, on the assumption that the four toggled objects begin visible. Each
        /// OnReduceButton flips it and applies the new value to all four at once.
        /// </summary>
        private bool _activeReduce = true;
        public InputField input;
        public GameObject output;
        public GameObject bC;
        public GameObject bcl;

        void Start()
        {
        }

        void Update()
        {
        }

        public void OnClearButton()
        {
            input.text = string.Empty;
        }

        public void OnCloseButton()
        {
            gameObject.SetActive(false);
        }

        public void OnReduceButton()
        {
            _activeReduce = !_activeReduce;
            input.gameObject.SetActive(_activeReduce);
            output.SetActive(_activeReduce);
            bC.SetActive(_activeReduce);
            bcl.SetActive(_activeReduce);
        }


        public void Begin()
        {
        }
    }
}
