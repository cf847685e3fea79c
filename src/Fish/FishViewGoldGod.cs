/*
 * View data for a fish with smoke, hurt and body effects and a value panel, whose value is hidden
 * from the Inspector and starts at 300 with a ceiling of 5000.
 */
using UnityEngine;

namespace Fish
{
public class FishViewGoldGod : FishView
{
    public GameObject somkeEffect;
    public GameObject[] bodyEffects;
    public GameObject[] bodyRenderers;
    public GameObject hurtEffect;
    [HideInInspector]
    public int value = 300;
    [HideInInspector]
    public int maxValue = 5000;
    [HideInInspector]
    public int level;
    public SpriteRenderer panelRenderer;
    public Sprite[] sprites;
    public TextMesh panelText;
    public GameObject panel;
}
}
