using System.Collections;
using UnityEngine;


///<summary>
/// This script is to be attached to each of the gameobjects holding the generators. It performs the hard calculation of all the entire system per generator.
///</summary>
public class TickerAlt : MonoBehaviour
{
    // Functions needing an initial variable
    // Producing
    [SerializeField] private ViewGeneratorInfo generatorInfo;
    [SerializeField] private IntVar generatorLevel;
    
    public float TickValue; // Adjustable amount of seconds in which to update all calculations

    // Internal Variables
    Coroutine TickRoutine = null;

    public TickerAlt (ViewGeneratorInfo _generatorInfo, IntVar _generatorLevel, float _TickValue=1f) {
        generatorInfo = _generatorInfo;
        generatorLevel = _generatorLevel;
        TickValue = _TickValue;
    }

    public IntVar GetGeneratorLevel {
        get { return generatorLevel; }
    }

    ///<summary>
    /// Used to confirm if the generator being looked at is active and non-zero.
    ///</summary>
    public bool IsProducing() {
        if (generatorLevel.Value < 1) {
            return false;
        }
        return true;
    }

    // Tickers //
    ///<summary>
    /// Called to start producing and generating video upload points.
    ///</summary>
    public void StartTicking() {
        // The guard keeps Start and a first purchase from running two coroutines, which would
        // double output.
        if (TickRoutine == null ) {
            TickRoutine = StartCoroutine(Tick());
            Debug.Log("!ticker: " + this.gameObject.name + " starting", this.gameObject);
        }
    }

    ///<summary>
    /// Called to stop producing and generating video upload points.
    ///</summary>
    public void StopCoroutine() {
        // This passes a Coroutine, so the call resolves to MonoBehaviour.StopCoroutine rather than
        // this parameterless method.
        StopCoroutine(TickRoutine);
        TickRoutine = null;
        Debug.Log("!ticker: " + this.gameObject.name + " stopping", this.gameObject);
    }

    ///<summary>
    /// Active coroutine to continuously update every TickValue seconds.
    ///</summary>
    IEnumerator Tick() {
        int count = 0;
        while(true) {
            // Points are added before the first wait, so production begins at once. WaitForSeconds
            // uses scaled time, so a lower Time.timeScale slows ticking.
            ProgressController.instance.AddProgressPoints((float) GetCurrentProductionPerTick());
            yield return new WaitForSeconds(TickValue);
            count++;

            // This logs once every 6 ticks.
            if (count > 5) {
                count = 0;
                Debug.Log("!ticker:\t " + gameObject.name + " tick", this.gameObject);
            }
        }
    }

    private double GetCurrentMultiplierValue() {
        // Same tier rule as the buy button. Level 15 with step 10 gives tier 1.
        int numberOfMultipliers = Mathf.FloorToInt(generatorLevel.Value / generatorInfo.MultiplierAtLevel);
        return Mathf.Pow(generatorInfo.StaticMultiplierValue, numberOfMultipliers);
    }

    // PUBLIC FUNCTIONS

    ///<summary>
    /// The production the generator makes based on the base production and current generator count.
    /// This considers any additional contribution and multiplies from the generator in question.
    ///</summary>
    ///<returns>The quantity of generated progress points for a single TickValue based update.</returns>
    private double GetCurrentProductionPerTick() {
        // For example, baseProduction 2 at level 15 with step 10 and StaticMultiplierValue 2 gives
        // 2 * 15 * 2 = 60 per tick.
        return generatorInfo.baseProduction * generatorLevel.Value * GetCurrentMultiplierValue();
    }

    ///<summary>
    /// Calculates the amount of progress some generator produced while the user has been
    /// away for some amount of seconds.
    ///</summary>
    ///<returns>The amount of progress gained while AwayInSeconds was counting.</returns>
    public double CalculateAwayValue(double AwayInSeconds) {
        return CalculateViewsPerSecond() * AwayInSeconds;
    }

    ///<summary>
    /// Returns the float value of the generator's contributed view or subscriber output in a second. Assumes the contribution
    /// of the multipliers and the such.
    ///</summary>
    ///<returns>A double denoting the view/subscriber contribution in a given second.</returns>
    public double CalculateViewsPerSecond() {
        // TickValue must be above zero. Zero makes the division infinite.
        return GetCurrentProductionPerTick() / TickValue;
    }
}
