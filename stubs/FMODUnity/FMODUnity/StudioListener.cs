// Stand-in for FMODUnity.StudioListener: the component that hears 3D sounds; nothing is heard here.
using UnityEngine;

namespace FMODUnity
{
    public class StudioListener : MonoBehaviour
    {
    }
}
