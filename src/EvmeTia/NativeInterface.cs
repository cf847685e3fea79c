/*
 * Answers device and client queries. Device id and model come from Unity's SystemInfo, while the
 * client id is always "0", channel, maker and carrier are empty strings, and IsZsf is true.
 */
using UnityEngine;

namespace EvmeTia
{
	public class NativeInterface : MonoBehaviour
	{
		/// <summary>
		/// TryParse leaves 0 if the client id is not an integer, so this never throws.
		/// </summary>
		public static int GetIntClientId()
		{
			int result = 0;
			int.TryParse(GetClientId(), out result);
			return result;
		}

		public static string GetClientId()
		{
			return "0";
		}

		public static string GetDeviceId()
		{
			return SystemInfo.deviceUniqueIdentifier;
		}

		public static string GetChannelName()
		{
			return "";
		}

		public static string GetPhoneModel()
		{
			return SystemInfo.deviceModel;
		}

		public static string GetPhoneMaker()
		{
			return "";
		}

		public static string GetPhoneCarrier()
		{
			return "";
		}

		public static bool IsZsf()
		{
			return true;
		}

		public static void isNotificationOpened()
		{
		}

		public static void jumpToNotificationSetting()
		{
		}

		public static void GotoSystemSetting()
		{
		}

		public static void JumpToAppDetail(string appStore)
		{
		}
	}
}
