/*
 * Contract for pooled objects, with Create and Clear hooks.
 */
using UnityEngine;

namespace Core
{
    public interface IPoolObject
    {
        void Clear();
        void Create();
    }
}
