/*
 * Holds the per-car catalogue and the player's current car as one serializable object reached
 * through a static instance. Each car carries four upgradeable specs, purchase flags, a class, a
 * cost and its paint, neon, texture and rim choices. A spec upgrade is timed: starting it records
 * a UTC start time, and the upgrade count rises only when a later read of the remaining time or of
 * the current value finds that time has elapsed. Upgrade and customisation changes are written out
 * through the shared save routine.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[System.Serializable]
public class CarManager
{
    /// <summary>
    /// Assigned from the scene component's inspector data in CarManagerMono.Awake, and read and
    /// written through everywhere else.
    /// </summary>
    public static CarManager Instance;
    /// <summary>
    /// Values double as indexes into cars and into InitPlayerCar's prefab array, so the order of
    /// these names must match both arrays.
    /// </summary>
    public enum PlayerCar {
        Subaru_BRZ,
        Mini_Copper,
        Porsche_Mocan,
        Mercedes_CClass,
        Lexus_RC,
        Audi_TT,
        RangeRover_Sport,
        Chevrole_Camaro,
        Nissan_GTR,
        Dodje_Challenger,
        BMW_M3,
        Ford_Mustang,
        Audi_R8,
        Lamborgini_Aventador,
        Porsche_Spyder,
        Bugatti_Chiron,
        FlipFlop,
        Formula_One,
        Scania,
        Ferrari        
    }

    public enum ClassCar
    {
        A,
        B,
        C,
        D,
        VIP
    }

    [System.Serializable]
    public class CarParametrs
    {
        public Spec maxSpeed;
        public Spec torque;
        public Spec steerAngle;
        public Spec brake;
        public bool isOpened;
        public bool isBought;
        public ClassCar classCar;
        public int cost;
        public ColorSpec castomizeCar;
    }

    [System.Serializable]
    public class ColorSpec
    {
        [System.Serializable]
        public class ColorSerialization
        {
            public float ColorR;
            public float ColorG;
            public float ColorB;
            public float ColorA;

            public Color GetColor()
            {
                // Channels are stored on a 0-255 scale and divided back to Unity's 0-1 range, so a
                // stored ColorR of 255 gives r = 1.0.
                return new Color(ColorR/255.0f,ColorG / 255.0f, ColorB / 255.0f, ColorA/ 255.0f );
            }

            public void SetColor(Color color)
            {
                // The reverse of GetColor: r = 0.5 is stored as 127.5, and floats keep the
                // fraction.
                ColorR = color.r*255.0f;
                ColorG = color.g*255.0f;
                ColorB = color.b*255.0f;
                ColorA = color.a*255.0f;
            }
        }

        public ColorSerialization bodyColor;
        public ColorSerialization neonColor;
        public int indexBodyTexture = -1;
        public int indexRims = -1;
    }

    /// <summary>
    /// The two three-entry arrays describe the upgrade levels, and countUpgrade counts the
    /// completed ones.
    /// </summary>
    [System.Serializable]
    public class Spec
    {
        public float defValue;
        public int countUpgrade=0;
        float timeUpgrade;
        DateTime timeStartUpgarde;
        public bool upgradeRun;
        public float[] upgradeMultiplier = new float[3];
        public int[] priceUpgrade = new int[3];

        /// <summary>
        /// Starts the countdown from the current UTC time and saves at once, so a running upgrade
        /// is part of the saved car data.
        /// </summary>
        public void Upgarde(float time)
        {
            timeStartUpgarde = DateTime.UtcNow;
            upgradeRun = true;
            timeUpgrade = time;
            SaveLoadData.SaveCar();
        }
        public void CompleteUpgrade()
        {
            // Ignored when no upgrade is running, so repeated calls after the time runs out add
            // only one level.
            if (!upgradeRun)
                return;
            countUpgrade++;
            upgradeRun = false;
            timeUpgrade = 0;
            SaveLoadData.SaveCar();
        }

        public float GetTimeToCompleteUpgrade()
        {
            // When the countdown has run out, the upgrade is completed here as a side effect of
            // asking for the remaining time.
            if ((timeUpgrade - (float)(DateTime.UtcNow - timeStartUpgarde).TotalSeconds) <= 0)
                CompleteUpgrade();
            return timeUpgrade - (float)(DateTime.UtcNow - timeStartUpgarde).TotalSeconds;
        }

        public int GetPrice()
        {
            return priceUpgrade[countUpgrade];
        }

        public float GetCurrentMultiplier()
        {
            // Gives the multiplier the next upgrade brings: with no upgrades done it reads entry
            // 0, the entry GetCurrentSpec applies after the first upgrade.
            return upgradeMultiplier[Mathf.Clamp(countUpgrade,0,2)];
        }

        public float GetCurrentSpec()
        {
            // Called first so that an upgrade whose time has elapsed is counted before the value
            // is computed.
            GetTimeToCompleteUpgrade();
            float value = defValue;
            if (countUpgrade > 0)
                value *= upgradeMultiplier[Mathf.Clamp(countUpgrade-1, 0, 2)];
            return value;
        }
        
    }

    public CarParametrs[] cars;
    public PlayerCar currentCar;
    public CarParametrs this[PlayerCar index]
    {
        get { return cars[(int)index]; }
    }
    /// <summary>
    /// Call after editing a car's ColorSpec so listeners refresh and the change is saved.
    /// </summary>
    public void OnChangeCastomizeInvoke()
    {
        ColorChangeEvent.OnChangeColor();
        SaveLoadData.SaveCar();
    }
    public CarParametrs GetCurrentCar()
    {
        return cars[(int)currentCar];
    }

    public string version = "0.01";
}
