/*
 * Declares three classes with empty bodies on MonoBehaviour, UIBaseView and UIAniBaseView.
 */
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
public class UICriticalCoinItem : MonoBehaviour
{
}

public class UICriticalCoinRuleView : UIBaseView
{
}

public class UICriticalCoinView : UIAniBaseView
{
}
}
