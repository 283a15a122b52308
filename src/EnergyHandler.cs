/*
 * Tracks an energy value from 0 to 100 that refills at one unit per 30 seconds, both while the app
 * runs and while it is away, and is spent ten at a time per level. On start and on resume it reads
 * the last saved wall-clock stamp from PlayerPrefs, credits the elapsed time through
 * setStartingEnergy, then stores a fresh stamp. On pause and quit it saves the stamp and the
 * energy. While running, Update adds energy from real elapsed time, and PreferenceManager holds
 * the stored energy.
 */
using System;
using UnityEngine;

public class EnergyHandler : MonoBehaviour
{

    public const float MAX_ENERGY = 100;
    public const float ENERGY_PER_LEVEL = 10;
    public const float TIME_PER_ONE_ENERGY = 30f;//seconds - 5 minutes to refill 10 energy
    public static float REMAINING_TIME_IN_SECONDS = 0;

    private DateTime currentDate;
    private DateTime oldDate;
    /// <summary>
    /// Time in seconds to fill from 0 to 100: 3000 / 100 gives one unit per 30 s, matching
    /// TIME_PER_ONE_ENERGY.
    /// </summary>
    private float MAX_SEC_TO_REFILL_ENERGY = 3000;
    private float prevSecElapsed;
    private float dtEstimated;
    private float previousRealTime;
    private float currentEnergy;

    public static EnergyHandler Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        previousRealTime = Time.realtimeSinceStartup;
        OnApplicationPause(false);
    }

    public static EnergyHandler GetInstance()
    {
        if (Instance == null)
        {
            Instance = new EnergyHandler();
        }
        return Instance;
    }

    void OnApplicationQuit()
    {
        saveTime();
        saveEnergy();
    }

    void OnApplicationPause(bool flag)
    {
        if (flag)
        {
            saveTime();
            saveEnergy();
        }
        else
        {
            readStartingTime();
            setStartingEnergy();
            // Resets the stamp so the gap just credited is not counted again on the next resume.
            saveTime();

        }
    }

    void Update()
    {
        // realtimeSinceStartup ignores Time.timeScale, so refill keeps going while gameplay time
        // is scaled to zero.
        dtEstimated = Time.realtimeSinceStartup - previousRealTime;
        previousRealTime = Time.realtimeSinceStartup;
        currentEnergy += dtEstimated / MAX_SEC_TO_REFILL_ENERGY * MAX_ENERGY;
        currentEnergy = currentEnergy >= MAX_ENERGY ? MAX_ENERGY : currentEnergy;

        REMAINING_TIME_IN_SECONDS = (MAX_ENERGY - currentEnergy) * TIME_PER_ONE_ENERGY;
    }

    void setStartingEnergy()
    {
        float gotEnergy = 0f;
        if (prevSecElapsed >= MAX_SEC_TO_REFILL_ENERGY)
        {
            gotEnergy = MAX_ENERGY;

        }
        else
        {
            // Example: 600 s away gives 600 / 3000 * 100 = 20 energy, so a saved 50 becomes 70;
            // totals above 100 are capped.
            gotEnergy = (prevSecElapsed / MAX_SEC_TO_REFILL_ENERGY) * MAX_ENERGY;

        }
        float curEnergy = PreferenceManager.getEnergy() + gotEnergy;
        curEnergy = curEnergy >= MAX_ENERGY ? MAX_ENERGY : curEnergy;

        PreferenceManager.setEnergy(curEnergy);

        currentEnergy = curEnergy;
    }

    public void fillFullEnergy()
    {
        currentEnergy = MAX_ENERGY;
        PreferenceManager.setEnergy(currentEnergy);
        saveTime();

    }

    public void saveEnergy()
    {
        PreferenceManager.setEnergy(currentEnergy);
    }

    public void consumeEnergyForLevel()
    {
        // No lower bound is applied here; isEnergyAvailable reports whether a full level's cost of
        // 10 is left.
        currentEnergy -= ENERGY_PER_LEVEL;
        PreferenceManager.setEnergy(currentEnergy);
        saveTime();

    }

    public bool isEnergyAvailable()
    {
        return (currentEnergy >= ENERGY_PER_LEVEL);
    }

    public float getEnergyInPercent()
    {
        // Returns a fraction from 0 to 1, for example 0.55 for 55 energy.
        return currentEnergy / MAX_ENERGY;
    }

    private void readStartingTime()
    {
        currentDate = System.DateTime.Now;
        // When no stamp is saved, the default is the current time, so a first run credits about 0
        // seconds.
        long pDate = Convert.ToInt64(PlayerPrefs.GetString("sysString", DateTime.Now.ToBinary().ToString()));

        DateTime oldDate = DateTime.FromBinary(pDate);
        TimeSpan difference = currentDate.Subtract(oldDate);
        prevSecElapsed = (float)difference.TotalSeconds;

    }

    private void saveTime()
    {
        PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());
    }

}
