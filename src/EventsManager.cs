/*
 * Builds the event list. Awake loads every event asset from a Resources folder and restores the
 * saved EventActive flag, and Start spawns one card per asset, handing each its data and this
 * manager. Each set of EventActive writes it to PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EventsManager : MonoBehaviour
{
    public GameObject eventItem;
    public GameObject contentContainer;
    private bool eventActive;
    public List<EventItemScriptableObject> eventList = new List<EventItemScriptableObject>();

    public bool EventActive
    {
        get
        {
            return eventActive;
        }

        set
        {
            eventActive = value;
            PlayerPrefsX.SetBool("EventActive", value);
        }
    }

    public float coinValue = 10000000;
    public int subValue = 100000;

    void Awake()
    {
        // Every asset under that Resources folder must be an EventItemScriptableObject, because
        // GetResources casts each one and an unrelated asset would throw.
        eventList = GetResources<EventItemScriptableObject>("GalvaLor/Event_Items");
        if (PlayerPrefs.HasKey("EventActive"))
        {
            // Assigned to the field rather than the property, so loading does not write the value
            // back.
            eventActive = PlayerPrefsX.GetBool("EventActive");
        }
        else
        {
            EventActive = false;
        }
    }

    private void Start()
    {
        foreach (var item in eventList)
        {
            GameObject go = Instantiate(eventItem, contentContainer.transform);
            go.GetComponent<EventItemObject>().data = item;
            go.GetComponent<EventItemObject>().manager = this;
        }
    }

    public List<T> GetResources<T>(string path) where T : ScriptableObject
    {
        var list = new List<T>();
        var objs = Resources.LoadAll(path);

        foreach (var o in objs)
        {
            list.Add((T)o);
        }

        return list;
    }

    /// <summary>
    /// Fixed grants of coins, subscribers or an unbox, sized by the public values above.
    /// </summary>
    public void AddCoins()
    {
        CurrencyController.instance.AddCurrency(coinValue);
    }
    public void AddSubs()
    {
        SubscriberController.instance.AddSubscribers(subValue);
    }
    public void NewBox()
    {
        UnboxingManager.instance.NewUnbox();
    }
}
