/*
 * Wraps a bag-tabs reply whose payload is a BagTabsResult.
 */
using DDZ;
public class BagTabsPackage : BaseNetReadPackage
{
    public BagTabsResult result { get; set; }
}
