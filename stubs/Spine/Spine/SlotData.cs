// Stand-in for Spine.SlotData.
namespace Spine
{
    public class SlotData
    {
        /// <summary>
        /// A null name is kept here, while Spine's SlotData throws on it.
        /// </summary>
        public SlotData(string name) { Name = name; }
        public string Name { get; }
    }
}
