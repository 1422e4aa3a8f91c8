/*
 * Component carrying only a generator number, genNumber.
 */
using UnityEngine;

public class GeneratorProgressBar : MonoBehaviour
{
    public int genNumber;
}
