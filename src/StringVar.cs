/*
 * Asset holding a single string value, shared by whoever references it.
 */
using UnityEngine;

[CreateAssetMenu]
public class StringVar : ScriptableObject
{
    public string Value;
}
