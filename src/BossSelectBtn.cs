/*
 * Component holding a single boss asset in its public field.
 */
using UnityEngine;

public class BossSelectBtn : MonoBehaviour
{
    public BossData _BossData;
}
