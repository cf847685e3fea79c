using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QFramework;
using Newtonsoft.Json;

namespace DDZ.UI
{
    public partial class UITableGDY_XL : UITableBaseView
    {
    }
}
