/*
 * Gives a random flag sprite from its list; the list must not be empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlagPicker : MonoBehaviour
{
    [SerializeField] private List<Sprite> _flags;

    public Sprite GetFlag()
    {
        return _flags.Random();
    }
}
