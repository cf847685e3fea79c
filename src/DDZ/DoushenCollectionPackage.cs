/*
 * Describes a Doushen collection response. Its result carries isOk, errMsg and a list of entries,
 * each holding a period id, a subject id and name, and integer state fields; contents is a public
 * field rather than a property.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DoushenCollectionPackage : BaseNetReadPackage
    {
        public DoushenCollectionResult result { get; set; }
    }

    public class DoushenCollectionResult
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public List<DoushenCollectionItemInfo> contents;
    }
    
    public class DoushenCollectionItemInfo
    {
        public int periodId { get; set; }
        public string subjectId { get; set; }
        public string subjectName { get; set; }
        public int showState { get; set; }
        public int cornerMarkState { get; set; }
        public int isNew { get; set; }
    }
}
