/*
 * Switches screens from bottom-bar buttons, with screens and buttons paired by list index. A stack
 * of previously shown indices lets GoBack retrace the tabs and leave for the title scene when only
 * one entry remains.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BottomBarManager : MonoBehaviour
{
    [SerializeField] Color _activeColor;
    [SerializeField] Color _inactiveColor;

    [SerializeField] List<BottomBarButton> _buttons;
    [SerializeField] List<GameObject> _screens;

    [SerializeField] int startingTabIndex;

    [SerializeField] SceneField _titleScreen;

    BottomBarButton _currentButton;
    int currentScreenIndex;

    Stack<int> _screenHistory = new Stack<int>();

    public void GoBack()
    {
        print("history length: " + _screenHistory.Count);

        // Start records one entry, so a single entry means no earlier tab remains. Example: start,
        // then tab 2, then tab 3 gives a stack of 0, 0, 2. Going back pops 2, then 0, and then
        // loads the title scene.
        if (_screenHistory.Count == 1)
        {
            Gamecontroller.Instance.LoadScene(_titleScreen);
        }
        else
        {
            int previouseIndex = _screenHistory.Pop();
            print("index popped: " + previouseIndex);
            // Passes false so that returning to a tab does not push a new history entry.
            GoToTabAndRecord(previouseIndex, false);
        }
    }

    void Start ()
    {
		foreach(BottomBarButton button in _buttons)
        {
            button.SetNewActiveState(false, _inactiveColor);
        }

        GoToTabAndRecord(startingTabIndex, true);
	}

    public void OnButtonSelected(int index)
    {
        GoToTabAndRecord(index, true);
    }

    public void GoToTabAndRecord(int index, bool record)
    {
        if (record)
        {
            // Pushes the screen being left, not the one being opened.
            _screenHistory.Push(currentScreenIndex);
        }

        if (_currentButton != null)
        {
            _currentButton.SetNewActiveState(false, _inactiveColor);
        }

        // On the first call currentScreenIndex is still 0, so screen 0 is hidden before the
        // starting tab is shown. An index outside either list throws.
        _screens[currentScreenIndex].SetActive(false);
        currentScreenIndex = index;
        _screens[currentScreenIndex].SetActive(true);

        _currentButton = _buttons[index];
        _currentButton.SetNewActiveState(true, _activeColor);
    }
}
