/*
 * Defines integer state codes for a match level (0, 1, 2) and a MonoBehaviour whose Init sets a
 * flag so its body runs only once.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class CanjuMatchLevelState
    {
        public const int canPlay = 0;
        public const int success = 1;
        public const int fail = 2;
    }

    public class DDZCanjuMatchOBLeft : MonoBehaviour
    {
        bool _isInit = false;
        List<Button> _playerBtns = new List<Button>();

        void Init()
        {
            if (_isInit)
                return;
            _isInit = true;
        }
    }
}
