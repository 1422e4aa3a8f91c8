/*
 * Single shared lookup of generator visuals: a list per generator, each holding that generator's
 * tier visuals in order.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneratorVisualsController : MonoBehaviour
{
    public static GeneratorVisualsController instance;

    [System.Serializable]
    public class GeneratorTiers
    {
        public List<GeneratorVisual> tiers;
    }

    [SerializeField] private List<GeneratorTiers> _generators;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// A tier past the end of the generator's list gives its last visual.
    /// </summary>
    public GeneratorVisual GetGeneratorVisuals(int generator, int tier)
    {
        // generator must be a valid index into _generators, or the list lookup throws; a negative
        // tier also throws. With 3 tiers, tier 7 clamps to index 2.
        List<GeneratorVisual> tiers = _generators[generator].tiers;
        return tiers[Mathf.Min(tier, tiers.Count - 1)];
    }
}
