using UnityEngine;

/// <summary>
/// The methods are empty, so this has no behaviour.
/// </summary>
public class ShadowControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
            
    }
}
