/*
 * Delays an effect. When enabled with delayTime above about one millisecond, it deactivates all
 * children, disables the Animator components and pauses the ParticleSystem. Invoke then schedules
 * PlayAnim after delayTime seconds, which reverses all three. Disabling cancels the pending call,
 * so enabling again starts the delay over.
 */
using UnityEngine;

namespace Fish
{
public class EffectDelay : MonoBehaviour
{
    public float delayTime;

    Animator[] animators;
    ParticleSystem particle;

    void OnEnable()
    {
        animators = GetComponents<Animator>();
        particle = GetComponent<ParticleSystem>();
        // Delays of 0.001 s or less skip the hiding step, so the effect plays at once.
        if (delayTime > 0.001f)
        {
            HideParticle();
            Invoke("PlayAnim", delayTime);
        }
    }

    void OnDisable()
    {
        if (delayTime > 0.001f)
        {
            CancelInvoke("PlayAnim");
        }
    }

    void HideParticle()
    {
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(false);
        for (int i = 0; i < animators.Length; i++)
        {
            if (animators != null)
                animators[i].enabled = false;
        }
        if (particle)
            particle.Pause();
    }

    void PlayAnim()
    {
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(true);
        for (int i = 0; i < animators.Length; i++)
        {
            if (animators != null)
                animators[i].enabled = true;
        }
        if (particle)
            particle.Play();
    }
}
}
