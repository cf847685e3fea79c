/*
 * Fills a UI Dropdown from the '#'-separated items string and keeps selectedItem in step with the
 * user's choice. Start clears the Dropdown, splits items, optionally shuffles the pieces with
 * RandomSort, adds each one as an option through LoadItems and AddItmes, and takes the first piece
 * as the starting selection. The listener added in OnEnable calls SetSelectedItem whenever the
 * Dropdown value changes.
 */
using UnityEngine.EventSystems;

namespace DDZ
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    public class DropDownController : MonoBehaviour
    {
        /// <summary>
        /// 选项容器（控制dropdown的Gameobject）
        /// </summary>
        [Header("**控制dropdown的Gameobject**")]
        [SerializeField] public GameObject dropDownGo;

        /// <summary>
        /// 选项（选项1#选项2#...）
        /// </summary>
        [Header("**选选（选项1#选项2#...）")]
        [SerializeField]
        public string items;

        /// <summary>
        /// 是否随机排序
        /// </summary>
        [SerializeField]
        [Header("**是否随机排序")]
        public bool randomSort;

        /// <summary>
        /// 当前被选中的项
        /// </summary>
        [Header("**当前被选中的项")]
        [SerializeField]
        public string selectedItem;

        private List<Dropdown.OptionData> m_Messages = new List<Dropdown.OptionData>();
        private Dropdown.OptionData m_NewData;

        private Dropdown.OptionData m_NewData2;
        private Dropdown m_Dropdown;

        private string m_MyString;
        private int m_Index;

        private void OnEnable()
        {
            //添加change事件
            dropDownGo.GetComponent<Dropdown>().onValueChanged.AddListener(delegate { SetSelectedItem(); });
        }

        void Start()
        {
            //获取控件
            m_Dropdown = dropDownGo.GetComponent<Dropdown>();

            //清空Dropdown的Options
            m_Dropdown.ClearOptions();

            // Split always returns at least one piece, so list[0] below exists. For example,
            // "A#B#C" gives three options.
            var list = items.Split(new char[] { '#' });
            if (randomSort)
            {
                list = RandomSort<string>(list.ToList()).ToArray();
            }

            //填充Dropdown列表项
            LoadItems(list);
            //设置Dropdown的默认值
            selectedItem = list[0];
        }

        /// <summary>
        /// 增加字符串条目
        /// </summary>
        void AddItmes(string strName)
        {
            //获取增加的Item的下标
            m_Index = m_Messages.Count;
            //创建新数据，文本为strName
            var data = new Dropdown.OptionData();
            data.text = strName;
            //添加数据
            m_Messages.Add(data);
            //将数据添加到Dropdown的Options里面
            m_Dropdown.options.Insert(m_Index, data);
        }

        /// <summary>
        /// Adds the options in array order. Each AddItmes call takes m_Index from m_Messages.Count,
        /// which matches the option count after Start's ClearOptions, so every Insert appends.
        /// </summary>
        private void LoadItems(string[] ary)
        {
            ary.ToList().ForEach(x =>
            {
                AddItmes(x);
            });
        }

        private void SetSelectedItem()
        {
            var drop = dropDownGo.GetComponent<Dropdown>();
            // drop.value is the zero-based index of the chosen option. With options A, B, C and
            // value 1, selectedItem becomes B.
            var index = drop.value;
            selectedItem = drop.options[index].text;
        }

        /// <summary>
        /// 乱序的一个方法，也有其他方法可以实现乱序
        /// </summary>
        private List<T> RandomSort<T>(List<T> list)
        {
            var rand = new System.Random();
            var newList = new List<T>();
            foreach (var item in list)
            {
                // Inserts each item at a random position from 0 to the current count inclusive.
                // With [A,B,C], B goes before or after A and C into any of three gaps, so all six
                // orders are equally likely.
                newList.Insert(rand.Next(newList.Count + 1), item);
            }
            return newList;
        }
    }
}
