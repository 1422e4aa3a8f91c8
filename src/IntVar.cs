/*
 * Asset holding one int whose setter raises OnChange each time, even when the value is unchanged.
 */
using UnityEngine;

[CreateAssetMenu]
public class IntVar : ScriptableObject
{
    [SerializeField] private int _value;

    public bool ConvertToLong;

    public event System.Action OnChange;

    public int Value
    {
        get { return _value; }
        set
        {
            _value = value;
            OnChange?.Invoke();
        }
    }

    public long LValue
    {
        get { return _value; }
    }

    /// <summary>
    /// Goes through Value, so Add and Increment also raise OnChange.
    /// </summary>
    public void Add(int amount)
    {
        Value += amount;
    }

    public void Increment()
    {
        Add(1);
    }
}
