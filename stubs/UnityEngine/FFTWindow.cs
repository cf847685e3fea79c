// Stand-in for UnityEngine.FFTWindow.
namespace UnityEngine
{
    public enum FFTWindow { Blackman = 4 }
}
