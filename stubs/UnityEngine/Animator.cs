// Stand-in for UnityEngine.Animator: remembers its parameters and the state it was told to play; a state's
// normalized time runs with frame time over the state's length (one second; nothing is animated).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        string state = "";
        float stateStart;
        const float StateLength = 1f;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Avatar avatar { get; set; }
        public float speed { get; set; } = 1f;
        /// <summary>
        /// Always 1 here; Unity reports the layers of the controller.
        /// </summary>
        public int layerCount => 1;

        public static int StringToHash(string name) => Shader.PropertyToID("anim:" + name);
        public void SetBool(string name, bool value) => parameters[StringToHash(name)] = value;
        public void SetInteger(string name, int value) => parameters[StringToHash(name)] = value;
        public void SetFloat(string name, float value) => parameters[StringToHash(name)] = value;

        public void Play(string stateName) => Play(stateName, -1, 0f);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName ?? "";
            stateStart = Time.time - normalizedTime * StateLength;
        }
        /// <summary>
        /// The hash becomes a state name of digits here, so clip info is named that way; Unity
        /// plays the state with that hash.
        /// </summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f) => Play(stateNameHash.ToString(), layer, normalizedTime);
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) => Play(stateName, layer);
        public void Update(float deltaTime) => stateStart -= deltaTime;
        public void StopPlayback() { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
            => new AnimatorStateInfo(state, (Time.time - stateStart) * speed / StateLength, StateLength, speed);
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
            => state.Length == 0 ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo(new AnimationClip { name = state, length = StateLength }) };
    }
}
