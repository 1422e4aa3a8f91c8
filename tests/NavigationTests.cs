/*
 * Checks that the bottom bar shows one tab at a time and that going back retraces the visited tabs
 * before leaving for the title scene. Three buttons, each with tab, label and icon children, are
 * paired by index with three hidden screens, and the bar starts on tab 1. Shows asserts that only
 * the given tab has its screen and tab marker on and active colours on its icon and label, with
 * every other tab inactive.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class NavigationTests : WorldTest
{
    [Fact]
    public void TheBottomBarShowsTabsAndBackWalksTheHistoryToTheTitle()
    {
        new GameObject("Gamecontroller").AddComponent<Gamecontroller>();
        var bar = Scenes.Inactive<BottomBarManager>("BottomBar");
        Color on = new Color(1, 0, 0), off = new Color(0.5f, 0.5f, 0.5f);
        var buttons = new List<BottomBarButton>();
        var screens = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            var button = Scenes.Child<BottomBarButton>(bar.gameObject, "Button");
            Host.Set(button, "_tab", Scenes.Child(button.gameObject, "Tab"));
            Host.Set(button, "_label", Scenes.Child<TextMeshProUGUI>(button.gameObject, "Label"));
            Host.Set(button, "_icon", Scenes.Child<Image>(button.gameObject, "Icon"));
            buttons.Add(button);
            screens.Add(Scenes.Child(bar.gameObject, "Screen"));
            screens[i].SetActive(false);
        }
        var title = new SceneField();
        Host.Set(title, "_sceneName", "Title");
        Host.Set(bar, "_titleScreen", title);
        Host.Set(bar, "_buttons", buttons);
        Host.Set(bar, "_screens", screens);
        Host.Set(bar, "_activeColor", on);
        Host.Set(bar, "_inactiveColor", off);
        Host.Set(bar, "startingTabIndex", 1);
        bar.gameObject.SetActive(true);
        Host.Frame();

        void Shows(int tab)
        {
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(i == tab, screens[i].activeSelf);
                Assert.Equal(i == tab, buttons[i].transform.Find("Tab").gameObject.activeSelf);
                Assert.Equal(i == tab ? on : off, buttons[i].transform.Find("Icon").GetComponent<Image>().color);
                Assert.Equal(i == tab ? on : off, buttons[i].transform.Find("Label").GetComponent<TextMeshProUGUI>().color);
            }
        }
        // After visiting 2 and then 0, back returns to 2 and then to the starting tab 1 while
        // still in Main. One more back, with no history left, loads Title a frame later.
        Shows(1);
        bar.OnButtonSelected(2);
        Shows(2);
        bar.OnButtonSelected(0);
        Shows(0);
        bar.GoBack();
        Shows(2);
        bar.GoBack();
        Shows(1);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        bar.GoBack();
        Host.Frame();
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
    }
}
