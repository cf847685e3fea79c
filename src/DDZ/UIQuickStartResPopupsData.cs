/*
 * One queued quick-start result; QuickStartResPops acts on its first set popup field.
 */
using DDZ.UI;
using DDZ.Table;

namespace DDZ
{
	public class UIQuickStartResPopupsData
	{
		
		public NewZhuanyunDict newZhuanyun;
		
		public BrokeGiftPack brokeGiftPack;
		
		public ResurgenceGiftData reviveBundle;
		
		public GuideRoom guideRoom;
		
		public long partitionChip;
	}
}
