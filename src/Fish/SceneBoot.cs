/*
 * Boot screen that wires three child buttons found by name. PlayGame loads the "launcher" scene.
 * ClearRes recursively deletes the YooAsset sandbox folder. ClearPrefs wipes all PlayerPrefs.
 * Awake needs each child to exist and carry a Button.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using YooAsset;

namespace Fish
{
	public class SceneBoot : MonoBehaviour
	{
		void Awake()
		{
			transform.Find("PlayGame").GetComponent<Button>().onClick.AddListener(OnClickPlayGame);
			transform.Find("ClearRes").GetComponent<Button>().onClick.AddListener(OnClickClearRes);
			transform.Find("ClearPrefs").GetComponent<Button>().onClick.AddListener(OnClickClearPrefs);
		}
		void OnClickPlayGame()
		{
			SceneManager.LoadScene("launcher");
		}
		void OnClickClearRes()
		{
			var sandboxRoot = GetDefaultSandboxRoot();
			// The existence check avoids an exception when nothing has been downloaded yet.
			if (Directory.Exists(sandboxRoot))
				Directory.Delete(sandboxRoot, true);
		}
		void OnClickClearPrefs()
		{
			PlayerPrefs.DeleteAll();
		}
		/// <summary>
		/// The sandbox is the "yoo" folder under the platform's persistent data path.
		/// </summary>
		public static string GetDefaultSandboxRoot()
		{
			return PathUtility.Combine(UnityEngine.Application.persistentDataPath, "yoo");
		}
	}
}
