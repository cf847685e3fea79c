/*
 * Stores an end position and flight time passed to Init; Awake does nothing.
 */
using UnityEngine;
namespace DDZ
{
    public class TALVARIOBianchengqiuLogic : MonoBehaviour
    {

        private Vector3 _endPos;
        private float _flyTime;

        void Awake()
        {
            
        }

        void Init(Vector3 endPos, float flyTime)
        {
            _endPos = endPos;
            _flyTime = flyTime;
            
            
        }
    }
}
