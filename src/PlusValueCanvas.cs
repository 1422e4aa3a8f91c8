/*
 * Single shared canvas that spawns a copy of its number prefab under itself, showing the amount
 * with a plus sign: 5 gives "+5". The prefab must carry a TextMeshProUGUI.
 */
using UnityEngine;
using TMPro;

public class PlusValueCanvas : MonoBehaviour
{
    public static PlusValueCanvas instance;

    [SerializeField] private GameObject _numberPrefab;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void SpawnNumber(int amount)
    {
        Instantiate(_numberPrefab, transform).GetComponent<TextMeshProUGUI>().text = "+" + amount;
    }
}
