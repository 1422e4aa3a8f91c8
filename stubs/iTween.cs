// Stand-in for the iTween tweening library (not on these machines), written from the game's calls:
// Hash, ValueTo (a float or Vector2 from/to over time after delay, calling the target's OnStart,
// OnUpdate with each value and OnComplete methods by name; a name with no receiver is passed over) and
// PunchScale (ends at the scale it started from). Each tween is a component on its target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    Hashtable _args;
    float _elapsed;
    bool _begun;
    Vector3 _punch, _startScale;

    /// <summary>Keys in any case.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) { hash[args[i].ToString().ToLower()] = args[i + 1]; }
        return hash;
    }

    public static void ValueTo(GameObject target, Hashtable args) => target.AddComponent<iTween>()._args = args;

    public static void PunchScale(GameObject target, Vector3 amount, float time)
    {
        var tween = target.AddComponent<iTween>();
        tween._args = Hash("time", time);
        tween._punch = amount;
        tween._startScale = target.transform.localScale;
    }

    float Get(string key) => _args.ContainsKey(key) ? Convert.ToSingle(_args[key]) : 0f;

    void Update()
    {
        _elapsed += Time.deltaTime;
        float time = Get("time"), t = time > 0 ? Mathf.Clamp01((_elapsed - Get("delay")) / time) : 1f;
        if (_elapsed < Get("delay")) { return; }
        if (!_begun)
        {
            _begun = true;
            Send("onstart", null);
        }
        if (_args["from"] is Vector2 from) { Send("onupdate", Vector2.Lerp(from, (Vector2)_args["to"], t)); }
        else if (_args.ContainsKey("from")) { Send("onupdate", Get("from") + (Get("to") - Get("from")) * t); }
        else { transform.localScale = _startScale + _punch * ((float)Math.Sin(t * Math.PI * 2) * (1 - t)); }
        if (t >= 1)
        {
            Send("oncomplete", null);
            Destroy(this);
        }
    }

    void Send(string key, object value)
    {
        if (_args[key] is string method) { gameObject.SendMessage(method, value); }
    }
}
