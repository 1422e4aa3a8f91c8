using System.Collections.Generic;
using UnityEngine;
///<summary>
/// This script keeps track of the internal progress of all the logic, such as how many videos you have uploaded, any progress you currently have, and
/// activates any generators that need to become active.
///</summary>
public class ProgressController : MonoBehaviour
{
    public static ProgressController instance;

    public static event System.Action ValuesUpdated;

    [SerializeField] private List<TickerAlt> Generators;
    [SerializeField] private ViewGeneratorInfo videoInfo;
    [SerializeField] private IntVar NumberUploaded;

    private Video video;

    private void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);

        // The Video constructor reads ProgressController.instance, so it must run after instance
        // is set.
        video = new Video();
    }

    ///<summary>
    /// An internal class that keeps track and calculates all neccesary values concerning the generation and creation
    /// of what is needed to provide a certain amount of views.
    ///</summary>
    class Video {
        public double pointsNeeded;
        public double pointsAccumulated;
        public double viewsOutput;

        public Video() {
            // With baseCost 100, rate 1.1 and 3 uploaded, 100 * 1.1^3 = 133.1 points are needed.
            // Views are baseProduction * uploaded, so the first video (0 uploaded) gives 0 views.
            pointsNeeded = ProgressController.instance.GetGeneratorInfo().baseCost * Mathf.Pow((float)ProgressController.instance.GetGeneratorInfo().rateOfGrowth, ProgressController.instance.getNumberUploaded());
            viewsOutput = ProgressController.instance.GetGeneratorInfo().baseProduction * ProgressController.instance.getNumberUploaded();
        }

        private void requestUpdate() {
            // One large addition can finish several videos, and the remainder carries over.
            // Because the test is strict, points exactly equal to the need wait for the next
            // addition.
            while (pointsAccumulated > pointsNeeded)
            {
                pointsAccumulated -= pointsNeeded;
                ViewController.instance.AddView((float)viewsOutput);
                // The count must rise before the recalculation so the next need and output use the
                // new count.
                ProgressController.instance.IncrementNumberUploaded(); // go up to next video

                pointsNeeded = ProgressController.instance.GetGeneratorInfo().baseCost * Mathf.Pow((float)ProgressController.instance.GetGeneratorInfo().rateOfGrowth, ProgressController.instance.getNumberUploaded());
                viewsOutput = ProgressController.instance.GetGeneratorInfo().baseProduction * ProgressController.instance.getNumberUploaded();
            }
        }

        public void updatePointsAccumulated(float _value) {

            pointsAccumulated += _value;
            // Listeners are notified before any completion and not after. The bar keeps the capped
            // pre-rollover state until the next addition.
            ProgressController.instance.CallValuesUpdated();

            if (pointsAccumulated >= pointsNeeded) {
                requestUpdate();
            }
        }
    }

    public void AddProgressPoints(float _value) 
    {
        video.updatePointsAccumulated(_value);
    }

    public ViewGeneratorInfo GetGeneratorInfo() {
        return this.videoInfo;
    }

    public int getNumberUploaded() {
        return NumberUploaded.Value;
    }

    public void IncrementNumberUploaded() {
        NumberUploaded.Increment();
    }

    public void AddToActiveGenerators(int index) {
        Generators[index].StartTicking();
    }

    public void OnClickerButtonClick() {
        // A tap is worth (1 + floor(subscribers / 200)) times the tap multiplier. For example, 450
        // subscribers give 3 points at a multiplier of 1.
        AddProgressPoints(
            (1 +  Mathf.Floor(SubscriberController.instance.SubscriberValue / 200L)) * MultiplierController.instance.getTapMultiplier()
        ); 
        PlusValueCanvas.instance.SpawnNumber( (int) ((1 + Mathf.Floor(SubscriberController.instance.SubscriberValue / 200L)) * MultiplierController.instance.getTapMultiplier()) ); // Purely for visuals
    
    }

    ///<summary>
    /// Returns the current percentage of the video that has been completed.
    ///</summary>
    ///<returns>A float between 0 and 100 denoting the percentage of progress of a video.</returns>
    public float getPercentage() {
        // This is capped at 100 once accumulated reaches the need.
        if (video.pointsAccumulated < video.pointsNeeded) {
            return (float) (video.pointsAccumulated / video.pointsNeeded * 100d);
        }
        return 100;
    }

    ///<summary>
    /// Returns the current progress of a video in a format that is displayed to the user.
    /// ex: 95.5K / 206.5M
    ///</summary>
    ///<returns>The current progress of a video in a user-friendly format.</returns>
    public string getString() {
        if (video.pointsAccumulated < video.pointsNeeded) {
            return string.Format("{0} / {1}", ValueDisplay.DisplayViewsOrSubsValue(video.pointsAccumulated), ValueDisplay.DisplayViewsOrSubsValue(video.pointsNeeded));
        }
        // At or past the need, the need is shown on both sides.
        return string.Format("{0} / {0}", ValueDisplay.DisplayViewsOrSubsValue(video.pointsNeeded));
    }

    public void CallValuesUpdated() {
        if (ValuesUpdated != null) {
            ValuesUpdated();
        }
    }
}
