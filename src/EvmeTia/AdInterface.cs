/*
 * A Unity component with static ad setup, load and show calls whose bodies are empty, so each call
 * returns at once with no effect.
 */
using UnityEngine;

namespace EvmeTia
{
    public class AdInterface : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {

        }

        public static void InitADSConfig()
        {
        }

        public static void ShowRVAD(string adtype)
        {
        }

        public static void LoadRVAD()
        {

        }
    }
}
