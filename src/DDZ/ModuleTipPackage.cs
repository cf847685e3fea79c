/*
 * Wraps the module tip response, carrying UI.EmailModuleTipData in result.
 */
namespace DDZ
{
    public class ModuleTipPackage : BaseNetReadPackage
    {
        public UI.EmailModuleTipData result { get; set; }
    }
}
