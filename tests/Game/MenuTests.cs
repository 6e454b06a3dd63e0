// Tests of the menu jobs G1-G10: the host is run with typed commands on a data folder whose first launch
// is over (the tutorial done), and what it prints and saves is read back.
using System;
using System.Collections.Generic;
using System.Reflection;
using Xunit;
using static Tests.Game.HostRun;

namespace Tests.Game
{
    /// <summary>
    /// Each test builds its own save folder through Launched and disposes it with using, which
    /// deletes the folder, so no test sees another's saves; only runs on the same HostRun share
    /// progress, and each Run is a fresh process that knows only what the previous run saved.
    /// </summary>
    public class MenuTests
    {
        [Fact]
        public void G1_LaterLaunchLoadsTheMenuWithTipsAndMenuMusic()
        {
            using HostRun host = Launched();
            // Screens drops the output before the first "screen", so screens[0] holds what was
            // printed from the first "screen" up to the second. Waiting 1 s catches the loading
            // scene before it ends, and the further 4 s reach the menu.
            string[] screens = Screens(host.Run("wait 1", "screen", "wait 4", "screen"));
            Assert.Contains("scene LoadingScene", screens[0]);
            Assert.Contains("Mode: menu", screens[0]);
            Assert.Matches(@"Tips: \w+", screens[0]);
            // The pattern needs "0." followed by a digit from 1 to 9, so the bar has advanced to
            // at least 0.1 and has not yet reached 1.
            Assert.Matches(@"LoadingBar: 0\.[1-9]", screens[0]);
            Assert.Contains("scene MainMenu", screens[1]);
            // The music line can be printed during loading or after the menu opens, so both
            // screens are searched together.
            Assert.Contains("Enable menu music", screens[0] + screens[1]);
        }

        [Fact]
        public void G2_SecondRunSeesTheFirstRunsProgress()
        {
            using HostRun host = Launched();
            // The first run picks the VIP class, buys the first neon and sets low quality. The
            // host saves these as it quits, and the next two asserts read them from the files
            // rather than from the screen.
            host.Run("wait 5", "click ClassVIP", "click Tuning", "click NeonsTab", "wait 1", "click BuyNeon1", "click Settings", "click QualityLow");
            // From the 3000 that a new wallet shows (see G7), the first neon took 500.
            Assert.Equal(2500, Cash(host));
            // Index 0 is the car the game starts with; its saved neon has a full red channel.
            Assert.Equal(255, Load<CarManager>(host, "carData.wl").cars[0].castomizeCar.neonColor.ColorR);

            // The second run starts a new process on the same folder, so everything it shows must
            // come from the files the first run saved.
            string[] screens = Screens(host.Run("wait 5", "screen", "click Tuning", "click NeonsTab", "click Settings", "wait 1", "screen"));
            Assert.Contains("VipNew: new", screens[0]); // PlayerPrefs: the VIP class was opened once
            string screen = screens[1];
            Assert.Contains("Cash: 2500", screen);
            // The neon that was bought no longer shows a buy button, while the next neon's button
            // is still there.
            Assert.DoesNotContain("[BuyNeon1]", screen);
            Assert.Contains("[BuyNeon2]", screen);
            Assert.Contains("QualityLowOn: selected", screen);
        }

        [Fact]
        public void G3_GarageBrowsesClassesBuysWithCashAndSelectsOwnedCars()
        {
            using HostRun host = Launched(cars: c =>
            {
                // Opening the third and fourth cars before the first save makes them selectable in
                // class A.
                c.cars[2].isOpened = c.cars[3].isOpened = true;
                // With this cost, the starting 3000 pays for the third car and leaves the 500
                // checked below, while the fourth car at 11500 is out of reach.
                c.cars[2].cost = 2500;
            });
            // The swipe moves the garage to class B for the first screen. The failed buy of Car4
            // produces the not-enough-cash screen, and after closing it, Car3 is bought and Car1
            // is chosen again.
            string[] screens = Screens(host.Run("wait 5", "swipe left", "screen", "click ClassA", "click Car4", "wait 1", "screen",
                "click BuyCar", "screen", "click NotEnoughShopClose", "click Car3", "click BuyCar", "click Car1", "screen"));

            Assert.Contains("Car1Price: $ 15000", screens[0]); // class B
            // The value is parsed with the invariant culture, so the decimal point does not depend
            // on the machine's locale.
            float Speed(string s) => float.Parse(Value(s, "SpeedStat"), System.Globalization.CultureInfo.InvariantCulture);
            Assert.True(Speed(screens[1]) > Speed(screens[0])); // the shown car's stats
            Assert.Contains("BuyCarPrice: $11500", screens[1]);
            Assert.Contains("NotEnoughShopText", screens[2]);
            Assert.Contains("Cash: 500", screens[3]);
            // The purchase happens between these two screens, so its message is looked for in
            // both.
            Assert.Contains("Change car to Porsche_Mocan", screens[2] + screens[3]);
            Assert.Contains("Car1Current: current", screens[3]);
            CarManager saved = Load<CarManager>(host, "carData.wl");
            Assert.True(saved.cars[2].isBought);
            // Car4 was opened but stays unbought, because its purchase failed for lack of cash.
            Assert.False(saved.cars[3].isBought);
            // Tapping Car1 after the purchase makes it the saved current car again, even though
            // the bought car had just become current.
            Assert.Equal(CarManager.PlayerCar.Subaru_BRZ, saved.currentCar);
        }

        [Fact]
        public void G4_UpgradeCountsDownCompletesAndSkipsByVideo()
        {
            using HostRun host = Launched();
            // The script buys a speed upgrade, which starts a countdown, and taps skip on it while
            // offline. It then buys a torque upgrade and skips it online, which completes that
            // upgrade at once.
            string[] screens = Screens(host.Run("wait 5", "screen", "click Tuning", "click UpgradeTab", "click Speed", "click BuySpeed",
                "wait 1", "click Speed", "click BuySpeed", "wait 1", "screen", "online off", "click SkipSpeed", "online on", "click Torque",
                "click BuyTorque", "wait 1", "click Torque", "click SkipTorque", "wait 1", "click Torque", "screen", "click TuningBack", "wait 1",
                "screen"));
            Assert.Matches(@"SpeedTime: [34]\d", screens[1]); // of 45 s, in real time
            Assert.Contains("SpeedCount: 0/3", screens[1]);
            // Only the torque upgrade finished: one of three steps done, the next step costing
            // 2000, and the two purchases together taking 2000 of the starting 3000.
            Assert.Contains("TorqueCount: 1/3", screens[2]);
            Assert.Contains("TorquePrice: $ 2000", screens[2]);
            Assert.Contains("Cash: 1000", screens[2]);
            // The stat is compared as a string: the garage's bar shown after the upgrade sorts
            // after the one shown before it.
            Assert.True(string.CompareOrdinal(Value(screens[3], "TorqueStat"), Value(screens[0], "TorqueStat")) > 0); // the garage's bar

            CarManager cars = Load<CarManager>(host, "carData.wl"); // an hour later
            Assert.Equal(0, cars.cars[0].maxSpeed.countUpgrade); // its skip, tapped offline, was not paid by the torque's video
            // The upgrade's start time is private, so it is read and written by reflection. Moving
            // it one hour back puts the 45 s countdown well past its end when the host next loads
            // the file.
            FieldInfo start = typeof(CarManager.Spec).GetField("timeStartUpgarde", BindingFlags.Instance | BindingFlags.NonPublic);
            start.SetValue(cars.cars[0].maxSpeed, ((DateTime)start.GetValue(cars.cars[0].maxSpeed)).AddHours(-1));
            Save(host, "carData.wl", cars);
            // Only the last screen of this run is needed, taken with the from-end index.
            string screen = Screens(host.Run("wait 5", "click Tuning", "click UpgradeTab", "click Speed", "screen"))[^1];
            Assert.Contains("SpeedCount: 1/3", screen);
            // Once the countdown has finished, the speed timer line is gone.
            Assert.DoesNotContain("SpeedTime", screen);
        }

        [Fact]
        public void G5_TuningShopBuysAndEquipsOnTheCurrentCar()
        {
            using HostRun host = Launched(cars: c =>
            {
                // The second car is opened and bought so that Car2 can be chosen and painted.
                c.cars[1].isOpened = c.cars[1].isBought = true;
                c.cars[16].isOpened = c.cars[16].isBought = true; // FlipFlop: VIP, can't be painted
            });
            // On the first car, the script buys the first texture, taps Texture2, then buys a rim
            // and a neon. It then paints Car2 with Color3, and finally chooses the VIP FlipFlop
            // and taps Color5 on it.
            string screen = Screens(host.Run("wait 5", "click Tuning", "click TexturesTab", "wait 1", "click BuyTexture1", "click Texture2",
                "click RimsTab", "wait 1", "click BuyRim1", "click NeonsTab", "wait 1", "click BuyNeon1", "click TuningBack",
                "click Car2", "click Tuning", "click PaintTab", "click Color3", "click TuningBack",
                "click ClassVIP", "click Car1", "click Tuning", "click Color5", "screen"))[^1];

            // The three purchases used up all 3000.
            Assert.Contains("Cash: 0", screen);
            Assert.Contains("NoPaint: This car can't be painted", screen);
            // The neon tab is not offered for the VIP car.
            Assert.DoesNotContain("[NeonsTab]", screen);
            // The IDs appear in the order the texture, rim and neon were bought.
            Assert.Equal(new[] { 300, 200, 100 }, Load<GamePurchaseManager>(host, "purchaserData.wl").boughtID);
            CarManager saved = Load<CarManager>(host, "carData.wl");
            CarManager.ColorSpec subaru = saved.cars[0].castomizeCar, mini = saved.cars[1].castomizeCar;
            // The saved texture index stays 0, although Texture2 was tapped after buying the first
            // texture.
            Assert.Equal((0, 0, 255f, 0f), (subaru.indexBodyTexture, subaru.indexRims, subaru.neonColor.ColorR, subaru.neonColor.ColorB));
            // Car2 has no texture (-1), and its body is saved as full red and green with no blue,
            // from Color3.
            Assert.Equal((-1, 255f, 255f, 0f), (mini.indexBodyTexture, mini.bodyColor.ColorR, mini.bodyColor.ColorG, mini.bodyColor.ColorB));
            Assert.Equal(CarManager.PlayerCar.FlipFlop, saved.currentCar);
            // The body colour is compared with the default cars, so the tap on Color5 left the VIP
            // car unchanged.
            Assert.Equal(Host.Persistent.Cars().cars[16].castomizeCar.bodyColor.GetColor(), saved.cars[16].castomizeCar.bodyColor.GetColor()); // unpainted
        }

        [Fact]
        public void G6_ChaptersRacesAndANewChapter()
        {
            using HostRun host = Launched();
            // The script looks at the locked second chapter, goes back, opens race 1 and starts
            // it. Screens are taken at the race's panel, at loading, and after the race scene has
            // loaded.
            string[] screens = Screens(host.Run("wait 5", "click Play", "click NextChapter", "wait 1", "screen", "click PrevChapter", "wait 1",
                "click Race1", "screen", "click StartRace", "wait 1", "screen", "wait 4", "screen"));
            Chapters chapters = Load<Chapters>(host, "chaptersData.wl");
            Chapters.RaceParametrs race = chapters.chapters[0].races[0];
            race.SetMode();
            Assert.Contains("Chapter: 2", screens[0]);
            Assert.Contains("StarsNeeded: 0/" + chapters.chapters[1].needStar, screens[0]);
            // The mode is read from the chapter screen rather than fixed, and the race panel and
            // the loading screen must then show the same mode.
            string mode = Value(screens[1], "Race1Mode");
            Assert.Contains("RaceMode: " + mode, screens[1]);
            Assert.Contains("Target3: " + race.starsReqirements[2].GetTargetString(), screens[1]);
            Assert.Contains("Prize3: +$" + race.starsReqirements[2].prize, screens[1]);
            Assert.Contains("scene LoadingScene", screens[2]);
            // Both sides are lowercased, because the loading screen prints the mode in lowercase,
            // as "menu" and "testdrive" show in G1 and G8.
            Assert.Contains(("Mode: " + mode).ToLower(), screens[2].ToLower());
            Assert.Contains("scene " + race.levelName, screens[3]);

            foreach (Chapters.RaceParametrs r in chapters.chapters[0].races) r.stars = 2; // 8 of chapter 2's 5
            Save(host, "chaptersData.wl", chapters);
            screens = Screens(host.Run("wait 5", "screen")); // quit at the popup
            Assert.Contains("NewChapterText", screens[0]);
            Assert.Contains("Nitro: 9", screens[0]);
            Assert.Contains("Stars: 8", screens[0]);
            // Opening the second chapter also opens the second car and saves it.
            Assert.True(Load<CarManager>(host, "carData.wl").cars[1].isOpened);
            // The third run checks that the opened car can be had for a video and that chapter 2's
            // races can now be reached.
            screens = Screens(host.Run("wait 5", "click ClassA", "click Car2", "screen", "click Play", "click NextChapter", "wait 1", "screen"));
            Assert.Contains("[GetCarByAds]", screens[0]); // the chapter's car, free for a video
            Assert.DoesNotContain("Car2Locked", screens[0]);
            Assert.Contains("Chapter: 2", screens[1]);
            Assert.Contains("[Race4]", screens[1]);
        }

        [Fact]
        public void G7_ShopShowsPricesAndTheUnpaidStoreGivesNothing()
        {
            using HostRun host = Launched();
            string output = host.Run("wait 5", "click Shop", "wait 1", "screen", "click BuyCash1", "click Restore", "click ShopNext", "wait 0.1",
                "click ShopNext", "click OfferTab", "wait 2", "screen"); // the tabs tapped while the content still slides
            string[] screens = Screens(output);
            Assert.Contains("BuyNitro1: $ 0.99", screens[0]);
            Assert.Contains("BuyClassVIP: $ 9.99", screens[0]);
            Assert.Contains("OfferFullPrice: $ 23.95", screens[0]); // the five classes' prices summed
            string Timer(string s) => Value(s, "OfferTimer");
            // 15000 s is 04:10:00, so after the waits the timer has run down by less than ten
            // seconds.
            Assert.StartsWith("04:09:5", Timer(screens[0])); // 15000 s
            // Both timers have the same hh:mm:ss form, so an ordinal comparison that puts the
            // later screen first shows the offer counting down.
            Assert.True(string.CompareOrdinal(Timer(screens[1]), Timer(screens[0])) < 0);
            // The unpaid store answers with a failure, so the cash stays at 3000 on the next
            // screen.
            Assert.Contains("Product IAP_cash_1 purchase Failed", output);
            Assert.Contains("PurchaseFailedText", screens[1]);
            Assert.Contains("Cash: 3000", screens[1]);
            Assert.Contains("Billing: restore purchases", output);
            // After two taps on ShopNext, the shop is on its last page: a back button is shown but
            // no next button.
            Assert.Contains("[ShopPrev]", screens[1]);
            Assert.DoesNotContain("[ShopNext]", screens[1]);
        }

        [Fact]
        public void G8_VideoOffersGiveNitroCashAndATestDrive()
        {
            using HostRun host = Launched();
            // A wallet saved with 2 nitro. boughtID is given an empty list, and the private nitro
            // field is set by reflection.
            var wallet = new GamePurchaseManager { boughtID = new List<int>() };
            typeof(GamePurchaseManager).GetField("nitro", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(wallet, 2);
            Save(host, "purchaserData.wl", wallet);
            string[] screens = Screens(host.Run(RaceRun.Commands("wait 5", "screen", "click Tuning", "click NeonsTab",
                "wait 1", "click NextNeons", "wait 1", "click BuyNeon12", "screen", "click WatchForCash", "click BuyNeon12", "click TuningBack",
                "screen", "wait 120", "click TestDriveOffer", "click WatchTestDrive", "wait 1", "screen", RaceRun.GasOnArrival, "screen",
                "click Pause", "click Menu", "wait 5", "screen", "click WatchForNitro", "screen")));
            Assert.DoesNotContain("FreeNitroText", screens[0]); // offered 2 minutes on
            Assert.Contains("Nitro: 2", screens[0]);
            Assert.Contains("NotEnoughCashText", screens[1]); // $3250 with $3000
            // This is what is left of 3000, plus the cash from the video, after paying 3250 for
            // the neon.
            Assert.Contains("Cash: 50", screens[2]);
            Assert.Contains("Mode: testdrive", screens[3]);
            Assert.Contains("scene TestDrive", screens[4]);
            Assert.Contains("Car1Current: current", screens[5]); // the own car again, left through Pause -> Menu
            Assert.Contains("FreeNitroText", screens[5]);
            // Watching the nitro video raised the nitro from 2 to 4.
            Assert.Contains("Nitro: 4", screens[6]);
        }

        [Fact]
        public void G9_SettingsAreSaved()
        {
            using HostRun host = Launched();
            string screen = Screens(host.Run("wait 5", "click Settings", "click QualityHigh", "click Mph", "click ControlTilt",
                "slider Music 0.2", "slider Sound 0.4", "slider Sensitivity 1.5", "screen"))[^1];
            Assert.Contains("QualityHighOn: selected", screen);
            Assert.DoesNotContain("QualityMediumOn", screen);
            // The sensitivity is printed as "name = value", not in the "name: value" form of the
            // other lines.
            Assert.Contains("Sensitivity = 1.5", screen);
            Assert.Equal(QualityManager.LevelsQuality.High, Load<QualityManager>(host, "qualityData.wl").currentLevelQuality);
            SettingsManager settings = Load<SettingsManager>(host, "settingsData.wl");
            // Choosing mph and tilt saves each of those settings as 1, and the volumes are saved
            // as the sliders left them.
            Assert.Equal((1, 1, 0.2f, 0.4f), (settings.units, settings.controls, settings.musicVolume, settings.soundVolume));
        }

        [Fact]
        public void G10_ServicesStartAndAnswerAtTheMenu()
        {
            using HostRun host = Launched();
            // The host is put offline before the menu loads, so no video offer is made on the
            // first screen.
            string output = host.Run("online off", "wait 5", "screen", "click Screenshot", "click Settings", "click Support", "screen");
            Assert.DoesNotContain("[TestDriveOffer]", Screens(output)[0]); // offline: no video offers
            // The version text itself starts with "Version: ", so the label appears twice.
            Assert.Contains("Version: Version: 1.0", output);
            foreach (string line in new[] { "Push notifications: init", "Firebase Analytics: init", "Enable menu music",
                "Device: screenshot saved to the gallery", "Device: mail to", "Analytics: event Add star on session" })
                Assert.Contains(line, output);

            Chapters chapters = Load<Chapters>(host, "chaptersData.wl");
            // Opening chapters 2 to 5 makes five chapters open, and the open5sections achievement
            // below is checked for this.
            for (int i = 1; i <= 4; i++) chapters.chapters[i].isLoked = false;
            chapters.currentChapter = 3;
            Save(host, "chaptersData.wl", chapters);
            output = host.Run("wait 5", "screen", "click Play", "click NextChapter");
            // A nonzero played time shows that the first run's time was saved when it quit and was
            // read back by this run.
            Assert.Matches(@"Played Time: [1-9]", output); // the first run's time, added as it quit
            Assert.Contains("[TestDriveOffer]", output);
            Assert.Contains("Game services: achievement achievement.open5sections unlocked", output);
        }
    }
}
