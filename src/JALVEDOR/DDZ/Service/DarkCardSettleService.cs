///=====================================================
/// - FileName:      DarkCardSettleService.cs
/// - Description:   暗牌结算界面Service
/// - Creation Time: 2024/7/10
///=====================================================

using DDZ;

namespace JALVEDOR.DDZ.Service
{
    /// <summary>
    /// 暗牌结算界面Service
    /// </summary>
    [Service(typeof(DarkCardSettleService))]
    public class DarkCardSettleService : ServiceBase<DarkCardSettleService>
    {
        /// <summary>
        /// Overrides the base initialisation hook with no work, so initialising this service does
        /// nothing beyond what ServiceBase itself does.
        /// </summary>
        protected override void OnInit()
        {
        }
    }
}
