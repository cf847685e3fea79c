/*
 * Spins the transform each frame by rotate, treated as a per-second rate scaled by speed when
 * setspeed is true and as a fixed step per frame otherwise. Pause and Resume stop and restart the
 * spin, and a zero rotate does nothing.
 */
using UnityEngine;

namespace Fish
{
public class EffectRotate : MonoBehaviour 
{
    public Vector3 rotate=Vector3.zero;
    public float speed = 10f;
    public bool setspeed;

    bool isPause;
	
	void Update () 
    {
        if (rotate != Vector3.zero&&!isPause)
        {
            if(setspeed)
                transform.Rotate(rotate * Time.deltaTime * speed);
            else
                transform.Rotate(rotate);
        }
	}

    public void Pause()
    {
        isPause = true;
    }
    public void Resume()
    {
        isPause = false;
    }
}
}
