/*
 * NetReadBaseVo is an empty class with only an explicit parameterless constructor.
 */
namespace DDZ
{
    public class NetReadBaseVo
    {
        public NetReadBaseVo()
        {
        }
    }
}
