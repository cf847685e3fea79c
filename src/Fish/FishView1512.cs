/*
 * View data for a special fish: effect objects, a value panel with sprites and text, and a value
 * that starts at 300 with a ceiling of 5000.
 */
using UnityEngine;

namespace Fish
{
public class FishView1512 : FishView
{
    public GameObject yuanbaoGo;
    public GameObject yuruyiGo;
    public GameObject caishendaoGo;
    public GameObject somkeEffect;
    public GameObject[] bodyEffects;
    public GameObject hurtEffect;
    public GameObject dieRootGo;
    public Animator caishendaoAnimator;
    public int value = 300;
    public int maxValue = 5000;
    public int level;
    public SpriteRenderer panelRenderer;
    public Sprite[] sprites;
    public TextMesh panelText;
}
}
