/*
 * One theme tab in the card-type collection view. Init finds the child objects and sets both
 * labels to the theme's display name: 经典 by default, or 西游, 三国 or 百花 for xiyou, qualetra and
 * baihua. SetSelectState swaps the selected and unselected image and text. SetOnClickCallback
 * wires the button to report this tab's index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ
{
public class UICardTypeCollectTab : MonoBehaviour
{
    private GameObject _unSelectImage;
    private GameObject _unSelectText;
    private GameObject _selectImage;
    private GameObject _selectText;
    private Button _clickBtn;
    private bool _isSelect;

    public void Init(string theme)
    {
        _unSelectImage = transform.Find("unselectImage").gameObject;
        _selectImage = transform.Find("selectImage").gameObject;
        _unSelectText = transform.Find("unselectText").gameObject;
        _selectText = transform.Find("selectText").gameObject;
        _clickBtn = transform.Find("Button").GetComponent<Button>();
        _unSelectText.SetActiveEx(true);
        _selectText.SetActiveEx(false);
        string themeStr = "经典";
        if (theme == "xiyou")
        {
            themeStr = "西游";
        }

        if (theme == "qualetra")
        {
            themeStr = "三国";
        }

        if (theme == "baihua")
        {
            themeStr = "百花";
        }

        _unSelectText.GetComponent<Text>().text = themeStr;
        _selectText.GetComponent<Text>().text = themeStr;
    }

    public void SetSelectState(bool isSelect)
    {
        // Returns early when the state is unchanged; _isSelect starts false.
        if (_isSelect == isSelect) return;
        _isSelect = isSelect;
        _unSelectImage.SetActiveEx(!isSelect);
        _selectImage.SetActiveEx(isSelect);
        _unSelectText.SetActiveEx(!isSelect);
        _selectText.SetActiveEx(isSelect);
    }

    public void SetOnClickCallback(UnityAction<int> cal, int btnIndex = 0)
    {
        // Clears earlier listeners so repeated calls replace the callback instead of stacking it.
        _clickBtn.onClick.RemoveAllListeners();
        _clickBtn.onClick.AddListener(() =>
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Plays the click sound before calling back with the index given at wiring time, which
            // defaults to 0.
            cal(btnIndex);
        });
    }

    public void SetVisible(bool isVisibile)
    {
        gameObject.SetActiveEx(isVisibile);
    }

    public Vector3 GetLocalPos()
    {
        return transform.localPosition;
    }

    public void SetLocalPos(Vector3 pos)
    {
        transform.localPosition = pos;
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }
}
}
