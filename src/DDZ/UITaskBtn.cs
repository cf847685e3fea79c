/*
 * Opens the task window when the StaticIcon button is clicked, switching to the achievement page
 * when the achievementSystem type is reported open. Init wires the click and should run only once,
 * because each call adds another listener.
 */
namespace DDZ
{
    using UnityEngine;
    using UnityEngine.UI;
    using DDZ.UI;

    public class UITaskBtn : MonoBehaviour
    {
        private Button staticIcon;

        public void Init()
        {
            staticIcon = transform.Find("StaticIcon").GetComponent<Button>();
            staticIcon.onClick.AddListener(IconClickFunc);

        }

        private void IconClickFunc()
        {

            // The bulletin activity window is closed before the task view opens.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>();

            if (MonoSingleton<UITaskMgr>.Instance.TaskInfoFindOpenedTypeId("achievementSystem"))
            {
                MonoSingleton<UITaskMgr>.Instance.taskOpenView = TaskOpenView.Achievement;
            }
            // When achievementSystem is not open, taskOpenView keeps whatever value it already
            // had.
            MonoSingleton<UITaskMgr>.Instance.OpenTaskView(MonoSingleton<UITaskMgr>.Instance.taskOpenView);
            SoundMgr.Instance.PlayVoice("effect_btn_click");
        }
    }
}
