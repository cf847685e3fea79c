/*
 * Wraps a bag-list-with-tabs reply in a BagListTabsData result.
 */
using DDZ;
using DDZ.UI;


    public class BagListWithTabsPackage : BaseNetReadPackage
    {
        public BagListTabsData result { get; set; }
    }
