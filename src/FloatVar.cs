/*
 * Asset holding one double value; ViewController adds views to it.
 */
using UnityEngine;

[CreateAssetMenu]
public class FloatVar : ScriptableObject
{
    public double DValue;
}
