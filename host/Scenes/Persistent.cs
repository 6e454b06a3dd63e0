// The managers that the scripts keep by DontDestroyOnLoad, placed in the first scene with their
// inspector values: plain made-up game data (cars, chapters and races, quality steps, shop items).
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Place is the entry point. Cars, Chapters and ItemPrice are public, and ItemPrice is also
    /// read by the garage's tuning shop for its prices.
    /// </summary>
    public static class Persistent
    {
        /// <summary>
        /// This flag is static, so it lasts for the whole run. It is set before any object is made,
        /// so repeat calls to Place return at once.
        /// </summary>
        static bool sPlaced;

        /// <summary>Places the managers on the first load of the first scene; later loads find them kept.</summary>
        public static void Place()
        {
            if (sPlaced) return;
            sPlaced = true;
            // Each manager is its own GameObject, with a Mono component whose init field holds
            // plain data.
            Kit.Go("CarManager").Add<CarManagerMono>(m => m.initCarManager = Cars());
            // Purchases start with an empty list of bought ids.
            Kit.Go("GamePurchaseManager").Add<GamePurchaseManagerMono>(m => m.initPurchaseManager = new GamePurchaseManager { boughtID = new List<int>() });
            Kit.Go("Chapters").Add<ChaptersMono>(m => m.initChapters = Chapters());
            Kit.Go("SettingsManager").Add<SettingsManagerMono>(m => m.initCarManager = new SettingsManager());
            Kit.Go("QualityManager").Add<QualityManagerMono>(m => m.init = Quality());
            Kit.Go("ItemsCatalog").Add<ItemsCatalog>(m => m._items = Items());
            // Twelve 4x4 textures named body_0 to body_11. That is one for each indexTexture value
            // 0..11 that the texture shop assigns.
            Kit.Go("StoreBodyTexture").Add<StoreBodyTexture>(m => m.textureBody = Textures(12));
            GameObject music = Kit.Go("MusicManager");
            AudioSource musicSource = music.Add<AudioSource>();
            music.Add<MusicManager>(m =>
            {
                m.source = musicSource;
                m.menuMusic = new[] { Kit.Clip("menu_1", 90), Kit.Clip("menu_2", 100) };
                m.gameplayMusic = new[] { Kit.Clip("race_1", 120), Kit.Clip("race_2", 110) };
            });
            GameObject click = Kit.Go("ClickSound");
            AudioSource clickSource = click.Add<AudioSource>();
            // Music and click sounds each get their own AudioSource on their own object.
            click.Add<ClickSound>(m => { m.source = clickSource; m.sound = Kit.Clip("click", 0.1f); });
        }

        static Texture2D[] Textures(int count)
        {
            var t = new Texture2D[count];
            for (int i = 0; i < count; i++) t[i] = new Texture2D(4, 4) { name = "body_" + i };
            return t;
        }

        /// <summary>20 cars, four a class (A, B, C, D, VIP); the first is open and bought. Chapter n opens car n;
        /// the second car (Mini_Copper) is given for a video, so it costs nothing.</summary>
        public static CarManager Cars()
        {
            var cars = new CarManager.CarParametrs[20];
            for (int i = 0; i < cars.Length; i++)
            {
                // Integer division groups four cars per class. Cars 0-3 get class value 0, and
                // cars 16-19 get class value 4.
                int cls = i / 4;
                cars[i] = new CarManager.CarParametrs
                {
                    classCar = (CarManager.ClassCar)cls,
                    cost = i <= 1 ? 0 : new[] { 4000, 15000, 40000, 90000, 250000 }[cls] + 2500 * (i % 4) * (cls + 1),
                    isOpened = i == 0,
                    isBought = i == 0,
                    maxSpeed = Spec(180 + 8 * i, 1.05f, 1.1f, 1.15f, i),
                    torque = Spec(300 + 20 * i, 1.1f, 1.2f, 1.3f, i),
                    steerAngle = Spec(30 + i / 2, 1.1f, 1.2f, 1.35f, i),
                    brake = Spec(2000 + 100 * i, 1.1f, 1.2f, 1.3f, i),
                    castomizeCar = new CarManager.ColorSpec
                    {
                        bodyColor = Color255(255, 255, 255),
                        neonColor = Color255(0, 160, 255),
                    },
                };
            }
            return new CarManager { cars = cars, currentCar = CarManager.PlayerCar.Subaru_BRZ };
        }

        static CarManager.Spec Spec(float value, float m1, float m2, float m3, int car)
        {
            // Upgrade prices are 1000 + 500 * car, then doubled, then quadrupled. Car 2 pays 2000,
            // 4000 and 8000 for its three steps.
            int price = 1000 + 500 * car;
            return new CarManager.Spec { defValue = value, upgradeMultiplier = new[] { m1, m2, m3 }, priceUpgrade = new[] { price, price * 2, price * 4 } };
        }

        static CarManager.ColorSpec.ColorSerialization Color255(float r, float g, float b)
        {
            // Channels are on a 0..255 scale, and alpha is always 255.
            return new CarManager.ColorSpec.ColorSerialization { ColorR = r, ColorG = g, ColorB = b, ColorA = 255 };
        }

        /// <summary>
        /// Races take modes from this table in turn, by race index modulo its seven entries.
        /// </summary>
        static readonly GameManager.GameMode[] sModes =
        {
            GameManager.GameMode.TimeRace, GameManager.GameMode.Freeride, GameManager.GameMode.Checkpoints, GameManager.GameMode.Mission,
            GameManager.GameMode.Police, GameManager.GameMode.Hunter, GameManager.GameMode.Bot,
        };

        /// <summary>Eight chapters of four races; every mode comes up in the first two chapters.</summary>
        public static Chapters Chapters()
        {
            var chapters = new Chapters.ChapterParametrs[8];
            for (int x = 0; x < chapters.Length; x++)
            {
                var races = new Chapters.RaceParametrs[4];
                for (int y = 0; y < races.Length; y++)
                {
                    // g is the race's index across all chapters, from 0 (chapter 0, race 0) to 31
                    // (chapter 7, race 3).
                    int g = x * races.Length + y;
                    races[y] = new Chapters.RaceParametrs
                    {
                        mode = sModes[g % sModes.Length],
                        levelName = (Chapters.RaceParametrs.LevelsName)(g % 3),
                        // a mission on the opposite side (RideOnReverse, CountOvertakingOnReverse, RideHighSpeedOnReverse) has oncoming lanes
                        haveReverseLine = g % 5 != 4 || (sModes[g % sModes.Length] == GameManager.GameMode.Mission && g % 6 is 0 or 4 or 5),
                        starsReqirements = new[] { Stars(x, g, 0), Stars(x, g, 1), Stars(x, g, 2) },
                        lastRecord = new Chapters.StarRequirements(),
                        lastRace = new Chapters.StarRequirements(),
                        stepsDificultTraffic = new[] // from the start, then each after the one before
                        {
                            new TrafficDificult.Step { delay = 0, procentCar = 0.6f },
                            new TrafficDificult.Step { delay = 20, procentCar = 0.8f + 0.05f * x },
                            new TrafficDificult.Step { delay = 20, procentCar = 1f + 0.1f * x },
                        },
                    };
                }
                // Chapter x needs 5 * x stars, so chapter 3 needs 15. Only chapter 0 starts
                // unlocked.
                chapters[x] = new Chapters.ChapterParametrs { races = races, needStar = 5 * x, isLoked = x != 0 };
            }
            return new Chapters { chapters = chapters };
        }

        /// <summary>The requirement for star k (0..2, harder each) of race g in chapter x.</summary>
        static Chapters.StarRequirements Stars(int x, int g, int k)
        {
            // Distance grows with the chapter. Chapter 0 gives 1000, and chapter 3 gives 1000 +
            // 900 * 2 = 2800.
            float distance = 1000 + 300 * x * Mathf.Sqrt(x + 1);
            // (120 + 20 * x) / 3.6 turns a km/h speed into m/s. For chapter 0, that is 1000 m at
            // 33.3 m/s, about 30 s. The three star times then truncate to 48, 39 and 33.
            float time = distance / ((120 + 20 * x) / 3.6f);
            return new Chapters.StarRequirements
            {
                distanceToFinish = distance,
                time = (int)(time * new[] { 1.6f, 1.3f, 1.1f }[k]),
                placeBot = 3 - k,
                points = (int)((1000 + 1000 * k) * (1 + 0.5f * x)),
                pursuitDelay = 3,
                pursuitMinSpeed = 80 + 5 * x,
                pursuitTimeToWin = 15,
                pursuitTime = new[] { 90, 60, 40 }[k],
                countCheckpoints = 2 + 2 * k,
                distanceStartCheckpoints = 300,
                distanceBetweenCheckpoints = 400,
                distanceAddBetweenCheckpoints = 50,
                addTimeCheckpoints = 15,
                startTimeCheckpoints = 25,
                timeToKill = new[] { 90, 60, 40 }[k],
                hpBot = 100 + 20 * x,
                missionType = (Chapters.MissionType)(g % 6),
                countOnMission = g % 6 == 1 || g % 6 == 3 || g % 6 == 4 ? 5 + 5 * k : 300 + 300 * k,
                prize = 500 * (k + 1) * (x + 1),
            };
        }

        static QualityManager Quality()
        {
            // There are three quality steps. Each later step keeps what the one before turned on
            // and raises the LOD multiplier: 0.5, then 0.75, then 1.
            return new QualityManager
            {
                levelsQuality = new[]
                {
                    new QualityManager.QualityStep { trafficInsideGlass = false, LODMultiplier = 0.5f, lightsOnLevel = false, rain = false, unlitTraffic = true, postEffects = false },
                    new QualityManager.QualityStep { trafficInsideGlass = true, LODMultiplier = 0.75f, lightsOnLevel = true, rain = true, unlitTraffic = false, postEffects = false },
                    new QualityManager.QualityStep { trafficInsideGlass = true, LODMultiplier = 1f, lightsOnLevel = true, rain = true, unlitTraffic = false, postEffects = true },
                },
            };
        }

        /// <summary>The tuning shop's items: 12 neons (ids 100..), 12 rims (200..), 12 body textures (300..).</summary>
        static ItemsCatalog.GameItems[] Items()
        {
            // Three categories of twelve make 36 items. Each item's name is the category name
            // followed by its number, 1 to 12.
            var items = new List<ItemsCatalog.GameItems>();
            for (int c = 0; c < 3; c++)
                for (int i = 0; i < 12; i++)
                    items.Add(new ItemsCatalog.GameItems
                    {
                        category = (ItemsCatalog.CategoryItem)c,
                        idItem = 100 * (c + 1) + i,
                        priceItem = ItemPrice(c, i),
                        nameItem = (ItemsCatalog.CategoryItem)c + " " + (i + 1),
                    });
            return items.ToArray();
        }

        /// <summary>
        /// The price rises 250 per index and 500 per category. For example, category 2, index 11
        /// costs 500 + 2750 + 1000 = 4250.
        /// </summary>
        public static int ItemPrice(int category, int index) { return 500 + 250 * index + 500 * category; }
    }
}
