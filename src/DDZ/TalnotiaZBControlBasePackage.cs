/*
 * Wraps a result holding left and right integer scores, a list of record rows and one task
 * progress entry.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class TalnotiaZBControlBasePackage : BaseNetReadPackage
    {
        public TalnotiaZBControlBasePackageResult result { get; set; }
    }

    public class TalnotiaZBControlBasePackageResult
    {
        public int leftScore { get; set; }
        public int rightScore { get; set; }
        public List<TalnotiaZBControlRecordInfo> record { get; set; }
        public TalnotiaZBControlTaskInfo task { get; set; }
    }
}
