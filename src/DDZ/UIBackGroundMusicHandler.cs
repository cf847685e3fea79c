/*
 * Drives a grid of BackGroundMusicItem cells from the spectrum of the background AudioSource. Each
 * frame Update samples 512 spectrum values and folds them into 8 bands. It smooths the bands with
 * a falling buffer and divides both by each band's running maximum to fill _audioBand and
 * _audioBandBuffer, which items read. Every timeCount frames, SelectItem picks cells from the pool
 * itemList for the current ModeType; items leave the pool when picked and put themselves back
 * through PushInItemList. ResetItemList rebuilds every lookup from the hierarchy under root, and
 * runs again whenever the screen aspect ratio changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// 动态背景音乐控制脚本
    /// </summary>
    public class UIBackGroundMusicHandler : MonoBehaviour
    {

        private AudioSource audioSource;


#pragma warning disable
        /// <summary>
        /// Filled each frame by GetSpectrumData. MakeFrequencyBands reads all 512 values across the
        /// 8 bands.
        /// </summary>
        private float[] samples = new float[512];
        private float[] freqBand = new float[8];
        private float[] bandBuffer = new float[8];
        /// <summary>
        /// Per-band fall speed of bandBuffer. It resets to 0.005 when the band rises and is
        /// multiplied by 1.2 for each frame the band falls.
        /// </summary>
        private float[] bufferDecrease = new float[8];
        // 缓存最大值，避免重复查找 每帧更新
        private float[] _freqBandHighest = new float[8];
        public float[] _audioBand = new float[8];
        /// <summary>
        /// Items read this by index: mode 1 through band, and modes 2 and 5 through initChangeAlpha
        /// computed from it.
        /// </summary>
        public float[] _audioBandBuffer = new float[8];
        public float _Amplitude;
        public float _AmplitudeBuffer;
        private float _AmplitudeHighest;

#pragma warning disable


        private float screenRate;
        private Transform root;
        private List<Transform> childRootList = new List<Transform>();
        /// <summary>
        /// Items of each column, keyed by the column transform's name, in child order; used by
        /// modes 1 and 3.
        /// </summary>
        private Dictionary<string, List<BackGroundMusicItem>> itemDic = new Dictionary<string, List<BackGroundMusicItem>>(16);
        /// <summary>
        /// Pool of idle items, keyed by column name plus cell name. Modes 1 and 3 cycle columns by
        /// idx, and SelectItem runs only while this pool holds more than 8 items.
        /// </summary>
        private Dictionary<string, BackGroundMusicItem> itemList = new Dictionary<string, BackGroundMusicItem>();
        /// <summary>
        /// Eight diagonal lines of up to six items each, keyed 0 to 7, used by modes 2 and 4.
        /// </summary>
        private Dictionary<int, List<BackGroundMusicItem>> itemListForPost = new Dictionary<int, List<BackGroundMusicItem>>();
        /// <summary>
        /// Starting column of each line; every line starts in row rowIdx.
        /// </summary>
        private int[] colIdxArr = new int[] { 9, 10, 11, 12, 13, 14, 15, 16 };
        private int rowIdx = 14;
        /// <summary>
        /// Three rings, keyed 0 to 2, used by mode 5.
        /// </summary>
        private Dictionary<int, List<BackGroundMusicItem>> rippleList = new Dictionary<int, List<BackGroundMusicItem>>();
        private int curMode = 0;
        /// <summary>
        /// Cycling position into childRootList or rippleList; SelectItem resets it to 0 on a mode
        /// change.
        /// </summary>
        private int idx = 0;
        public int timeCount = 3; //刷新频率计数
        public int ModeType = 1;

        /// <summary>
        /// Frame counter compared against timeCount. Starting at 10 lets the first selection happen
        /// on the first frame in modes 1 to 3, while mode 5 waits for its threshold of 20.
        /// </summary>
        private int num = 10;

        void Start()
        {
            // Update samples this source every frame, so it must be set before the first Update;
            // Unity runs Start before it.
            audioSource = SoundMgr.Instance.GetBgAudioSource();
        }

        public void Init()
        {
            // ResetItemList reads root.childCount, and Update rebuilds only once root is set, so
            // Init must find this path.
            root = transform.Find("DDZ_lobby_bg_demo(Clone)/root");
            ResetItemList();
        }

        void CreateAudioBands()
        {

            for (int i = 0; i < 8; i++)
            {
                // 优化：避免重复查找最大值
                if (freqBand[i] > _freqBandHighest[i])
                {
                    _freqBandHighest[i] = freqBand[i];
                }
                // The maximum is raised before dividing, so _audioBand is at most 1. Example: with
                // a running max of 2 and a current band of 0.5, the value is 0.25.
                _audioBand[i] = (freqBand[i] / _freqBandHighest[i]);
                _audioBandBuffer[i] = (bandBuffer[i] / _freqBandHighest[i]);
            }
        }

        void Update()
        {
            // 优化：检查屏幕尺寸是否变化，避免每帧索引
            if (Mathf.Abs(screenRate - (float)Screen.width / (float)Screen.height) > 0.00001f && root != null)
            {
                ResetItemList();
            }
            // These four steps must run in this order, because each one reads arrays the previous
            // step filled this frame.
            GetSpectrumAduioSource();
            MakeFrequencyBands();


            BandBuffer();
            CreateAudioBands();

            // 根据当前模式更新时间计数器
            switch (ModeType)
            {
                case 1:
                    timeCount = 2; break;

                case 2:
                    timeCount = 2; break;

                case 3:
                    timeCount = 8; break;

                case 4:
                    timeCount = int.MaxValue; break;

                case 5:
                    timeCount = 20; break;
                default:break;
            }

            if (num >= timeCount)
            {
                // Selection waits until the pool holds more than 8 idle items; a mode 1 pass takes
                // out up to 7.
                if (itemList.Count > 8)
                {
                    SelectItem();
                }
                num = 0;
            }

            num++;
        }

        /// <summary>
        ///     创建波纹动画效果需要的发光物体数据
        /// </summary>
        void InitItemListForPost()
        {
            // 为每一列创建从中心向外扩散的光波
            for (int i = 0; i < colIdxArr.Length; i++)
            {
                List<BackGroundMusicItem> itemArr = new List<BackGroundMusicItem>();

                // 每列扩散6个物体
                for (int j = 0; j < 6; j++)
                {
                    string colStr = "";
                    string rowStr = "";

                    // 列坐标：向左或向右扩散
                    int col = colIdxArr[i] - j;

                    // 行坐标：从中心向上下扩散
                    int row = rowIdx - 2 * j;

                    // Example for i = 0, column 9: j = 0 gives col 9, row 14 and key "0914"; j = 1
                    // gives "0812"; j = 5 gives "0404". Each step moves one column down and two
                    // rows down.
                    colStr = col.ToString();
                    rowStr = row.ToString();

                    // 格式化为两位数
                    if (col < 10)
                    {
                        // col ranges from 4 to 16 and row from 4 to 14, so one leading zero is
                        // enough to make two digits.
                        colStr = "0" + col.ToString();
                    }
                    if (row < 10)
                    {
                        rowStr = "0" + row.ToString();
                    }

                    string key = colStr + rowStr;
                    // Only cells present in the pool are used, so a line can hold fewer than six
                    // items. ResetItemList has just refilled itemList when this runs.
                    if (itemList.ContainsKey(key))
                    {
                        // isPost switches the item's mode 2 behaviour from holding minAlpha to
                        // following initChangeAlpha.
                        itemList[key].isPost = true;
                        itemArr.Add(itemList[key]);
                    }

                }
                // Add throws on an existing key, which is why ResetItemList clears itemListForPost
                // before this runs.
                itemListForPost.Add(i, itemArr);
            }
        }


        /// <summary>
        ///     创建波纹动画效果物体数据（模式5使用）
        /// </summary>
        void InitItemListRipple()
        {
            // 第一层：中心圆点
            List<BackGroundMusicItem> firstArr = new List<BackGroundMusicItem>();
            // The indexer throws KeyNotFoundException if any listed key is missing from the pool,
            // so every one of these cells must survive the on-screen filter in ResetItemList. The
            // rings hold 1, 8 and 16 items.
            itemList["0909"].isRipple = true;
            firstArr.Add(itemList["0909"]);
            rippleList.Add(0, firstArr);

            // 第二层：以中心为圆心，半径为1的环形
            List<BackGroundMusicItem> secondArr = new List<BackGroundMusicItem>();
            secondArr.Add(itemList["0910"]);
            secondArr.Add(itemList["0908"]);
            secondArr.Add(itemList["1009"]);
            secondArr.Add(itemList["1010"]);
            secondArr.Add(itemList["1011"]);
            secondArr.Add(itemList["0809"]);
            secondArr.Add(itemList["0808"]);
            secondArr.Add(itemList["0807"]);

            rippleList.Add(1, secondArr);

            // 为第二层物体设置波纹效果标志
            for (int i = 0; i < secondArr.Count; i++)
            {
                secondArr[i].isRipple = true;
            }

            // 第三层：以中心为圆心，半径为2的环形
            List<BackGroundMusicItem> thirdArr = new List<BackGroundMusicItem>();
            thirdArr.Add(itemList["0907"]);
            thirdArr.Add(itemList["0911"]);
            thirdArr.Add(itemList["1008"]);
            thirdArr.Add(itemList["1012"]);
            thirdArr.Add(itemList["0810"]);
            thirdArr.Add(itemList["0806"]);
            thirdArr.Add(itemList["0709"]);
            thirdArr.Add(itemList["0708"]);
            thirdArr.Add(itemList["0707"]);
            thirdArr.Add(itemList["0706"]);
            thirdArr.Add(itemList["0705"]);
            thirdArr.Add(itemList["1109"]);
            thirdArr.Add(itemList["1110"]);
            thirdArr.Add(itemList["1111"]);
            thirdArr.Add(itemList["1112"]);
            thirdArr.Add(itemList["1113"]);
            rippleList.Add(2, thirdArr);

            // 为第三层物体设置波纹效果标志
            for (int i = 0; i < thirdArr.Count; i++)
            {
                thirdArr[i].isRipple = true;
            }
        }

        /// <summary>
        ///     选择每次需要刷新的物体
        /// </summary>
        void SelectItem()
        {
            // On a mode change, idx resets so the new mode starts at the first column or ring.
            if (curMode != ModeType)
            {
                curMode = ModeType;
                idx = 0;
            }
            switch (ModeType)
            {
                case 1:
                    // ArrSort rearranges _audioBandBuffer in place, so items that later read it by
                    // band index see the rearranged values.
                    ArrSort(_audioBandBuffer);

                    // 优化：添加边界检查，防止数组越界
                    if (idx >= childRootList.Count)
                        idx = 0;

                    List<BackGroundMusicItem> firstArr = itemDic[childRootList[idx].name];

                    // 高频音频
                    int count = 7;
                    // firstArr[i] is read before the size check, so each column needs at least
                    // seven items. With more than seven items the picks shift by three: 10 items
                    // give indices 3 to 9, and 8 items give 3, 4, 5, 6, 7, 7, 7.
                    for (int i = 0; i < 7; i++)
                    {
                        BackGroundMusicItem item = firstArr[i];
                        if (firstArr.Count > 7)
                        {
                            item = firstArr[Mathf.Min(firstArr.Count - 1, i + 3)];
                        }

                        // Only idle items are taken, and removing the key marks an item busy, so a
                        // repeated index is used once. Bands are handed out as 7, 6, 5 and so on
                        // in pick order.
                        if (itemList.ContainsKey(item._key))
                        {
                            item.band = count;
                            item.changeFlag = true;
                            itemList.Remove(item._key);
                            count -= 1;
                        }
                    }
                    idx++;
                    break;
                case 2: // 光波波纹测试效果
                    ArrSort(_audioBandBuffer);
                    // freqBand.Length is 8, matching the eight keys of itemListForPost.
                    for (int i = 0; i < freqBand.Length; i++)
                    {
                        List<BackGroundMusicItem> postArr = itemListForPost[i];
                        for (int j = 0; j < postArr.Count; j++)
                        {
                            // Example: a buffer value of 0.65 gives 0.5 for the first item in line
                            // i and 0.1 less for each later item, down to 0.0 for the sixth. The
                            // item then shows no less than its minAlpha.
                            postArr[j].initChangeAlpha = (_audioBandBuffer[i] / 1.3f) - j * 0.1f;
                            postArr[j].changeFlag = true;
                        }

                    }
                    break;
                case 3: // 逐行刷新效果
                    // 优化：添加边界检查，防止数组越界
                    if (idx >= childRootList.Count)
                        idx = 0;

                    List<BackGroundMusicItem> secondArr = itemDic[childRootList[idx].name];
                    for (int i = 0; i < secondArr.Count; i++)
                    {
                        // The whole column gets changeFlag, so all its items flip together.
                        secondArr[i].changeFlag = true;
                    }
                    idx++;
                    break;
                case 4: //整体动态效果
                    for (int i = 0; i < freqBand.Length; i++)
                    {
                        List<BackGroundMusicItem> postArr = itemListForPost[i];
                        for (int j = 0; j < postArr.Count; j++)
                        {
                            postArr[j].changeFlag = true;
                        }
                    }
                    break;
                case 5: // 光波波纹效果（带增亮）
                    ArrSort(_audioBandBuffer);

                    // 为每层环形区域应用对应的音频强度
                    if (idx >= rippleList.Count)
                        idx = 0;

                    // idx runs from 0 to 2 over the rings and reads _audioBandBuffer[1] to [3]. A
                    // ring item picks up the new initChangeAlpha only once it is back at its idle
                    // alpha.
                    List<BackGroundMusicItem> arr = rippleList[idx];
                    for (int i = 0; i < arr.Count; i++)
                    {
                        // 根据音频强度设置初始亮度
                        arr[i].initChangeAlpha = _audioBandBuffer[idx + 1] / 1.5f;
                    }
                    idx++;
                    break;
            }

        }

        void ArrSort(float[] arr)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                for (int j = 1; j < arr.Length - 1; j++)
                {
                    float num1 = arr[i];
                    if (arr[i] > arr[j])
                    {
                        arr[i] = arr[j];
                        arr[j] = num1;
                    }
                }
            }

        }

        void GetAmplitude() 
        {
            float _CurAmplitude = 0;
            float _CurAmplitudeBuffer = 0;

            for (int i = 0; i < 8; i++) 
            {
                _CurAmplitude += _audioBand[i];
                _CurAmplitudeBuffer += _audioBandBuffer[i];
            }
            if (_CurAmplitude > _AmplitudeHighest)
            {
                _AmplitudeHighest = _CurAmplitude;
            }
            _Amplitude = _CurAmplitude / _AmplitudeHighest;
            _AmplitudeBuffer = _CurAmplitudeBuffer / _AmplitudeHighest;
        }

        void GetSpectrumAduioSource()
        {
            // Fills samples from channel 0 using a Blackman window; Unity requires the array
            // length to be a power of two between 64 and 8192.
            audioSource.GetSpectrumData(samples, 0, FFTWindow.Blackman);
        }

        void MakeFrequencyBands()
        {
            int count = 0;
            for (int i = 0; i < 8; i++)
            {
                float average = 0;
                // Band sizes are 2, 4, 8, 16, 32, 64 and 128 samples, plus 258 for the last band,
                // for a total of exactly 512.
                int Sample_count = (int)Mathf.Pow(2, i + 1);

                if (i == 7)
                {
                    Sample_count += 2;
                }

                for (int j = 0; j < Sample_count; j++)
                {
                    // Each sample is weighted by its 1-based position, and the sum is divided by
                    // the running count. Example: band 0 reads samples 0 and 1, weighted 1 and 2,
                    // and divides by 2. Band 1 reads samples 2 to 5, weighted 3 to 6, and divides
                    // by 6.
                    average += samples[count] * (count + 1);
                    count++;
                }

                average /= count;
                freqBand[i] = average * 10;
            }
        }

        void BandBuffer()
        {
            for (int i = 0; i < 8; i++)
            {
                if (freqBand[i] > bandBuffer[i])            // 如果频率条的高度大于缓冲区 开始增大
                {
                    bandBuffer[i] = freqBand[i];
                    bufferDecrease[i] = 0.005f;
                }
                // Right after a rise, freqBand equals bandBuffer, so a band does not rise and fall
                // in the same frame.
                if (freqBand[i] < bandBuffer[i])
                {
                    // Example: after a peak the buffer falls by 0.005, 0.006, 0.0072 and so on per
                    // frame until the band rises above it again.
                    bandBuffer[i] -= bufferDecrease[i];
                    bufferDecrease[i] *= 1.2f;
                }
            }
        }

        void ResetItemList()
        {
            // All five collections are cleared first, because the Init methods below use
            // Dictionary.Add, which throws on duplicate keys.
            childRootList.Clear();
            itemDic.Clear();
            itemList.Clear();
            itemListForPost.Clear();
            rippleList.Clear();
            // Stored so that Update rebuilds only when the ratio changes.
            screenRate = (float)Screen.width / (float)Screen.height;
            // Child 0 is skipped. A column is kept when |anchoredPosition.x| is within half the
            // screen width plus 100; a 1920-wide screen keeps |x| up to 1060, using integer
            // division for the half.
            for (int i = 1; i < root.childCount; i++)
            {
                RectTransform childRoot = root.GetChild(i).GetComponent<RectTransform>();
                if (Mathf.Abs(childRoot.anchoredPosition.x) - (Screen.width / 2 + 100) < 0.00001f)
                {
                    childRootList.Add(childRoot.transform);
                }
            }

            for (int i = 0; i < childRootList.Count; i++)
            {
                // Each column holds its cells under a child named "00".
                Transform childItemParent = childRootList[i].Find("00");
                RectTransform childRoot = childRootList[i].GetComponent<RectTransform>();
                List<BackGroundMusicItem> itemArr = new List<BackGroundMusicItem>();
                for (int j = 0; j < childItemParent.childCount; j++)
                {
                    RectTransform childItem = childItemParent.GetChild(j).GetComponent<RectTransform>();
                    float b = Mathf.Sqrt(Mathf.Pow(childItem.anchoredPosition.y, 2) / 2);
                    if (childItem.anchoredPosition.y * childRoot.anchoredPosition.x > 0)
                    {
                        b *= -1;
                    }
                    // A cell is kept when |y| is within half the screen height plus 200; a
                    // 1080-high screen keeps |y| up to 740.
                    if (Mathf.Abs(childItem.anchoredPosition.y) - (Screen.height / 2 + 200) < 0.00001f)
                    {
                        // The animated image is the child lobby_bg_02_01. The component is added
                        // only when missing, so a rebuild reuses existing components.
                        BackGroundMusicItem item = childItem.transform.Find("lobby_bg_02_01").gameObject.GetComponent<BackGroundMusicItem>();

                        if (item == null)
                        {
                            item = childItem.transform.Find("lobby_bg_02_01").gameObject.AddComponent<BackGroundMusicItem>();
                        }
                        // The fixed keys in InitItemListForPost and InitItemListRipple match only
                        // when column and cell names are two-digit numbers, such as column "09"
                        // with cell "14" giving "0914".
                        var key = childRootList[i].name + childItem.name;
                        // Init re-reads the image's current alpha as the item's minAlpha.
                        item.Init(this, key);
                        itemArr.Add(item);
                        PushInItemList(key, item);
                    }
                }
                itemDic.Add(childRootList[i].name, itemArr);
            }

            // Lines and rings are built after the pool is full, because both look up items in
            // itemList.
            InitItemListForPost();
            InitItemListRipple();
        }

        public void PushInItemList(string key, BackGroundMusicItem musicItem)
        {
            // Duplicate pushes are ignored, so an item that returns itself more than once stays a
            // single pool entry.
            if (!itemList.ContainsKey(key))
            {
                itemList.Add(key, musicItem);
            }
        }

    }
}
