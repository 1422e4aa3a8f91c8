using UnityEngine;

public class GeneratorMaker : MonoBehaviour
{
    public VideoDataList generatorList;

    [SerializeField] private GameObject _generatorPrefab;

    /// <summary>
    /// One generator under this object per entry, set up with the entry's index.
    /// </summary>
    private void Start()
    {
        for (int i = 0; i < generatorList.videoDataList.Count; i++)
        {
            VideoData v = generatorList.videoDataList[i];
            var generator = Instantiate(_generatorPrefab, transform);
            generator.GetComponent<ViewGenerator>().Setup(v.genLvl, v.genInfo, v.genName, v.genSprite, i);
        }
    }
}
