/*
 * Keeps the player scene's UI and scrolling background in step with the state stored by
 * PlayerSceneStateChecker. On Start it subscribes to the static StateChanged event, reads the
 * current state and snaps everything into place at once. Later changes arrive through
 * StateUpdated, which toggles the same objects but slides the background with an iTween value
 * tween instead of jumping. The cached currentState lets StateUpdated ignore events that leave the
 * state unchanged, and OnDestroy drops the subscription.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Sirenix.OdinInspector;
using TMPro;

/// <summary>
/// Handles everything to do with animating the playerscene between states
/// </summary>
public class PlayerSceneSetter : MonoBehaviour
{
    #region VARIABLES

    #region NON EDITABLE

    /// <summary>
    /// The last state this component laid out, compared against the stored state in StateUpdated.
    /// </summary>
    private PlayerSceneStateChecker.PlayerSceneStates currentState;

    #endregion

    #region EDITABLE

    //UI

    //bottomBar
    [SerializeField]
    private GameObject bottomBar;
    [SerializeField]
    private GameObject doneButton;
    [SerializeField]
    private GameObject freeLootBoxButton;
    [SerializeField]
    private GameObject legendSkinButton;
    [SerializeField]
    private GameObject BoxtuberLogo;
    [SerializeField]
    private GameObject BoxtuberLogoiPX;
    [SerializeField]
    private GameObject CustomiseTitle;
    [SerializeField]
    private GameObject CustomiseTitleiPX;

    [SerializeField]
    private BottomBarLoadSceneButton FightButton;
    [SerializeField]
    private BottomBarLoadSceneButton CustomiseButton;

    //stats
    [SerializeField]
    private GameObject FightUI;

    //customise
    [SerializeField]
    private GameObject CustomiseUI;

    //Background
    [SerializeField]
    private RectTransform backWall;
    [SerializeField]
    private RectTransform floor;
    [SerializeField]
    private RectTransform brickTex;
    [SerializeField]
    private RectTransform backgroundObjects;

    /// <summary>
    /// Target background positions for each state; UpdateCoords only takes their x, so y matters
    /// only where SnapToCustomCoords or a tween writes the whole vector.
    /// </summary>
    [SerializeField]
    private Vector2 statsTextCoord;
    [SerializeField]
    private Vector2 customiseTextCoords;

    /// <summary>
    /// Shown only in the customise states; toward stats it is hidden as the slide starts, toward
    /// customise it appears only when the slide completes.
    /// </summary>
    [SerializeField]
    private GameObject Mat;


    #endregion

    #endregion

    private void Start()
    {
        // The event is static, so this subscription outlives the scene unless OnDestroy removes
        // it.
        PlayerSceneStateChecker.StateChanged += StateUpdated;

        currentState = PlayerSceneStateChecker.instance.checkState();

        Debug.Log(gameObject.name + " Current State: " + currentState);

        if (currentState == PlayerSceneStateChecker.PlayerSceneStates.stats)
        {
            FightButton.SelectManually();            
            FightUI.SetActive(true);
            
            CustomiseButton.DeselectManually();
            // In this branch the customise UI is switched off through its AnimationSequencer
            // rather than SetActive, and legendSkinButton is left untouched.
            CustomiseUI.GetComponent<AnimationSequencer>().Disable();

            UpdateCoords(statsTextCoord);

            DeactivateMat();

            bottomBar.SetActive(true);
            doneButton.SetActive(false);
            freeLootBoxButton.SetActive(false);            

            BoxtuberLogo.SetActive(true);
            BoxtuberLogoiPX.SetActive(true);
            CustomiseTitle.SetActive(false);
            CustomiseTitleiPX.SetActive(false);

            
        }
        else if(currentState == PlayerSceneStateChecker.PlayerSceneStates.customise)
        {
            FightButton.DeselectManually();            
            FightUI.SetActive(false);

            CustomiseButton.SelectManually();            
            CustomiseUI.SetActive(true);            

            UpdateCoords(customiseTextCoords);

            ActivateMat();

            bottomBar.SetActive(true);
            doneButton.SetActive(false);
            freeLootBoxButton.SetActive(true);
            legendSkinButton.SetActive(true);            

            BoxtuberLogo.SetActive(true);
            BoxtuberLogoiPX.SetActive(true);
            CustomiseTitle.SetActive(false);
            CustomiseTitleiPX.SetActive(false);         
        }
        else if (currentState == PlayerSceneStateChecker.PlayerSceneStates.startingCustomise)
        {
            // First-run layout: the bottom bar and logos are hidden and the done button and
            // customise titles are shown instead.
            FightButton.DeselectManually();            
            FightUI.SetActive(false);

            CustomiseButton.SelectManually();            
            CustomiseUI.SetActive(true);            

            UpdateCoords(customiseTextCoords);

            ActivateMat();

            bottomBar.SetActive(false);
            doneButton.SetActive(true);
            freeLootBoxButton.SetActive(false);
            legendSkinButton.SetActive(true);            

            BoxtuberLogo.SetActive(false);
            BoxtuberLogoiPX.SetActive(false);
            CustomiseTitle.SetActive(true);
            CustomiseTitleiPX.SetActive(true);
        }
    }
    public void StateUpdated()
    {
        // Acts only if the stored state differs from the cached one; two SetState(stats) calls in
        // a row lay the scene out once.
        if (currentState != PlayerSceneStateChecker.instance.checkState())
        {
            // Only stats is tested, so customise and startingCustomise both take the else branch
            // and get the same layout, with the bottom bar shown and the done button hidden.
            if(PlayerSceneStateChecker.instance.checkState() == PlayerSceneStateChecker.PlayerSceneStates.stats)
            {
                //stats
                if (FightButton != null)
                    FightButton.SelectManually();
                if (FightUI != null)
                    FightUI.SetActive(true);
                
                //customise
                if (CustomiseButton != null)
                    CustomiseButton.DeselectManually();
                if (CustomiseUI != null)
                    CustomiseUI.GetComponent<AnimationSequencer>().Disable();

                //background
                iTween.ValueTo(gameObject, iTween.Hash("from", backWall.anchoredPosition, "to", statsTextCoord, "time", 0.5f, "easetype", iTween.EaseType.linear, "OnStart", "DeactivateMat", "OnUpdate", "UpdateCoords", "OnComplete", "DeactivateMat"));

                //bottombar
                if (bottomBar != null)
                    bottomBar.SetActive(true);
                if (doneButton != null)
                    doneButton.SetActive(false);
                if (freeLootBoxButton != null)
                    freeLootBoxButton.SetActive(false);                

                //logo
                if (BoxtuberLogo != null)
                    BoxtuberLogo.SetActive(true);
                if (BoxtuberLogoiPX != null)
                    BoxtuberLogoiPX.SetActive(true);
                if (CustomiseTitle != null)
                    CustomiseTitle.SetActive(false);
                if (CustomiseTitleiPX != null)
                    CustomiseTitleiPX.SetActive(false);

            }
            else
            {
                //stats
                if (FightButton != null)
                    FightButton.DeselectManually();
                if (FightUI != null)
                    FightUI.SetActive(false);

                //customise
                if (CustomiseButton != null)
                    CustomiseButton.SelectManually();
                // Here the customise UI is re-enabled with SetActive, while the Mat waits for the
                // slide's OnComplete.
                if (CustomiseUI != null) 
                    CustomiseUI.SetActive(true);

                //background
                iTween.ValueTo(gameObject, iTween.Hash("from", backWall.anchoredPosition, "to", customiseTextCoords, "time", 0.5f, "easetype", iTween.EaseType.linear, "OnUpdate", "UpdateCoords", "OnComplete", "ActivateMat"));

                //bottombar
                if (bottomBar != null)
                    bottomBar.SetActive(true);
                if (doneButton != null)
                    doneButton.SetActive(false);
                if (freeLootBoxButton != null)
                    freeLootBoxButton.SetActive(true);                

                //logo
                if (BoxtuberLogo != null)
                    BoxtuberLogo.SetActive(true);
                if (BoxtuberLogoiPX != null)
                    BoxtuberLogoiPX.SetActive(true);
                if (CustomiseTitle != null)
                    CustomiseTitle.SetActive(false);
                if (CustomiseTitleiPX != null)
                    CustomiseTitleiPX.SetActive(false);
            }

            // Cached only after the layout, so the next event compares against the state just
            // shown.
            currentState = PlayerSceneStateChecker.instance.checkState();
        }
    }
    /// <summary>
    /// Odin inspector button that writes backWall's full vector, y included, then aligns the other
    /// layers' x to it.
    /// </summary>
    [Button("SnapToCustomise")]
    void SnapToCustomCoords()
    {
        backWall.anchoredPosition = customiseTextCoords;
        UpdateCoords(customiseTextCoords);
    }
    /// <summary>
    /// Called directly and on every update of the iTween.ValueTo slides in StateUpdated. Those
    /// slides tween from backWall's current anchoredPosition to the target over 0.5 s, linearly,
    /// and pass the interpolated Vector2 here by method name. Renaming this method, ActivateMat or
    /// DeactivateMat therefore breaks the callbacks without a compile error. Only x is copied, so
    /// the four layers move together and keep their own heights; from x = 0 to x = 800, at 0.25 s
    /// every layer sits at x = 400.
    /// </summary>
    void UpdateCoords(Vector2 _coords)
    {
        backWall.anchoredPosition = new Vector2(_coords.x, backWall.anchoredPosition.y);
        floor.anchoredPosition = new Vector2(_coords.x, floor.anchoredPosition.y);
        brickTex.anchoredPosition = new Vector2(_coords.x, brickTex.anchoredPosition.y);
        backgroundObjects.anchoredPosition = new Vector2(_coords.x, backgroundObjects.anchoredPosition.y);
    }

    void ActivateMat()
    {
        Mat.SetActive(true);
    }
    void DeactivateMat()
    {
        Mat.SetActive(false);
    }

    private void OnDestroy()
    {
        // Removes the handler from the static event so this destroyed setter is no longer called
        // on the next SetState.
        PlayerSceneStateChecker.StateChanged -= StateUpdated;
    }

}
