/*
 * Copies the boss scroll's current page into currentIndex every frame.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

public class LegendsUI : MonoBehaviour
{
    public HorizontalScrollSnap BossSelectScroll;
    public int currentIndex;

    private void Update()
    {
        currentIndex = BossSelectScroll.CurrentPage;
    }
}
