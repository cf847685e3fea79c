/*
 * Startup component that, on Awake, initializes resources, then the UI manager, then every game
 * manager in turn, and finally loads the login scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Core;
using GameCore;
using QFramework;
using UnityEngine.SceneManagement;

namespace Core
{
    public class Boot : MonoBehaviour
    {
        private void Awake()
        {
            StartCoroutine(Init());
        }

        IEnumerator Init()
        {
            // Each step waits for the one before it, so the login scene loads only after
            // InitManager has run to the end.
            yield return ResKit.InitAsync();
            UIManager.Instance.Init();
            yield return GameManager.Instance.InitManager();
            GoToLogin();
        }

        private void GoToLogin()
        {
            SceneManager.LoadScene("login");
        }

        private void OnEnable()
        {
        }
    }
}
