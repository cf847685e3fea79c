/*
 * Two parameterless hooks that an implementer provides, one for recycling and one for reuse.
 */
namespace FmodSound
{
    public interface IRecycleable
    {
        void OnRecycle();
        void OnReuse();
    }
}
