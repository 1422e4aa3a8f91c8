/*
 * Holds one event's settings as an asset, created from the asset menu and loaded by EventsManager.
 * Both durations are in minutes.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EventItemData", menuName = "GalvaLor/EventItem")]
public class EventItemScriptableObject : ScriptableObject
{
    public string title;
    public int subsRequired;
    public int costToAttend;
    [Tooltip("Time in minutes")]
    public float timeToComplete;
    [Tooltip("Time in minutes")]
    public float cooldownTime;
    public bool adSkippable;
    public PrizeType prizeType;
    public int prize_subs;
    public int prize_coins;
}

public enum PrizeType
{
    Common_Lootbox,
    Rare_Lootbox
}
