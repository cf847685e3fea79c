/*
 * Certification lookup; GetCertificationInfo always returns an empty string.
 */
using UnityEngine;

namespace EvmeTia
{
	public class SurveyInterface : MonoBehaviour
	{
		private void Start()
		{
		}

		public static string GetCertificationInfo()
		{
			return "";
		}
	}
}
