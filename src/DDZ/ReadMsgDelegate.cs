/*
 * Callback that turns raw received bytes into a BaseNetReadPackage.
 */
namespace DDZ
{
	public delegate BaseNetReadPackage ReadMsgDelegate(byte[] data);
}
