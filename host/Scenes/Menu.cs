// MainMenu (build index 1), built from code with the objects and inspector values that the game's menu
// scripts read (blank placeholders for art). The garage is the home page; Play and Tuning swap its panel
// for their page, Shop and Settings open over it; offers and notices are popups. Parts in Menu*.cs.
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    public static partial class Menu
    {
        static ClickSoundOnScene sClick;
        static GameObject sPurchaseFailed, sGaragePanel;
        static UIChangeCar sCars;

        public static void Build()
        {
            GameObject canvas = Kit.Ui("Canvas", null);
            Transform c = canvas.transform;
            sClick = canvas.Add<ClickSoundOnScene>();
            canvas.Add<IAPGetItems>();
            canvas.Add<InitPush>();
            canvas.Add<InitFirebase>();
            canvas.Add<AnaliticsOnScene>();

            // The garage comes first, so that it shows the current car before the rest wakes. It stays up (the
            // shown car's way out runs on it); pages swap its panel.
            GameObject garage = Kit.Ui("Garage", c);
            UIChangeCar cars = sCars = garage.Add<UIChangeCar>();
            garage.Add<Swype>();
            sGaragePanel = Kit.Ui("GaragePanel", garage.transform);

            GameObject top = Kit.Ui("TopBar", c);
            Kit.Label("Cash", top.transform).gameObject.Add<ShowCash>();
            Kit.Label("Nitro", top.transform).gameObject.Add<UICountJump>();
            Text stars = Kit.Label("Stars", top.transform);
            stars.gameObject.Add<ShowStars>(s => s.text = stars);
            B("Screenshot", top.transform, canvas.Add<MobileScreenShots>(), "MakeScreenShot");

            sPurchaseFailed = Popup("PurchaseFailed", c, "The purchase did not go through.");
            GameObject shop = Shop(c), settings = Settings(c, canvas.Add<SendSupportEmail>());
            GameObject raceWindow = RaceWindow(c), chapters = Chapters(c, raceWindow), tuning = Tuning(c);
            B("Shop", top.transform, shop, "SetActive", true);
            B("Settings", top.transform, settings, "SetActive", true);
            BuildGarage(cars, chapters, tuning);

            GameObject cashVideo = Popup("NotEnoughCash", c, "Short of cash: watch a video for $300.");
            GameObject cashShop = Popup("NotEnoughShop", c, "Not enough cash: get more in the shop.");
            Show("OpenShop", cashShop.transform, shop, cashShop);
            NotifNotEnough notEnough = canvas.Add<NotifNotEnough>(n => { n.notifAds = cashVideo; n.notifIAP = cashShop; });
            B("WatchForCash", cashVideo.transform, notEnough, "InvokeAds");

            GameObject nitro = Popup("FreeNitro", c, "Free nitro: watch a video for 2 nitro.");
            B("WatchForNitro", nitro.transform, canvas.Add<NotifFreeNitro>(n => n.notifFreeNitro = nitro), "InvokeAds");

            GameObject drive = Popup("TestDrive", c, "Test drive a top car: watch a video.");
            GameObject driveSmall = B("TestDriveOffer", c, drive, "SetActive", true, false).gameObject;
            NotifTestDrive testDrive = canvas.Add<NotifTestDrive>(n => { n.notifTestDriveBig = drive; n.notifTestDrive = driveSmall; });
            B("WatchTestDrive", drive.transform, testDrive, "GetTestDrive");

            GameObject newChapter = Popup("NewChapter", c, "A new chapter is open, and a new car with it!");
            Image carImage = Kit.Img("NewCarImage", newChapter.transform);
            GameObject newChapterNoCar = Popup("NewChapterOpen", c, "A new chapter is open!");
            canvas.Add<NotifNewChapter>(n => { n.notifNewChapter = newChapter; n.carImage = carImage; n.carScript = cars; n.notifNewChapterWithOutCar = newChapterNoCar; });
            canvas.Add<MenuEnableSelectChapter>(m => m.go = chapters);
        }

        /// <summary>A button wired to target's method (and to the scene's click sound).</summary>
        static Button B(string name, Transform parent, Object target, string method, object argument = null, bool active = true)
        {
            Button b = Kit.Btn(name, parent, target, method, argument, active);
            Kit.Wire(b.onClick, sClick, "ClickSoundPlay");
            return b;
        }

        /// <summary>A button that hides some objects, then shows one (as a page switch in the inspector).</summary>
        static Button Show(string name, Transform parent, GameObject show, params GameObject[] hide)
        {
            Button b = Kit.Ui(name, parent).Add<Button>();
            foreach (GameObject h in hide) Kit.Wire(b.onClick, h, "SetActive", false);
            Kit.Wire(b.onClick, show, "SetActive", true);
            Kit.Wire(b.onClick, sClick, "ClickSoundPlay");
            return b;
        }

        /// <summary>Leaves the garage for a page. UIChangeCar's OnDisable and OnEnable are public: leaving shows the
        /// current car again (the shown one drives out), coming back shows its class again.</summary>
        static Button Leave(string name, Transform parent, GameObject page)
        {
            Button b = Show(name, parent, page, sGaragePanel);
            Kit.Wire(b.onClick, sCars, "OnDisable");
            return b;
        }

        static Button Back(string name, Transform parent, GameObject page)
        {
            Button b = Show(name, parent, sGaragePanel, page);
            Kit.Wire(b.onClick, sCars, "OnEnable");
            return b;
        }

        /// <summary>A hidden popup with its text and a close button.</summary>
        static GameObject Popup(string name, Transform parent, string text)
        {
            GameObject p = Kit.Ui(name, parent, false);
            Kit.Label(name + "Text", p.transform, text);
            B(name + "Close", p.transform, p, "SetActive", false);
            return p;
        }

        /// <summary>A real-money product's buy button: its store price, and a notice when the purchase fails.</summary>
        static IAP Product(string name, Transform parent, string id)
        {
            GameObject go = Kit.Ui(name, parent);
            Text price = go.Add<Text>();
            IAP iap = go.Add<IAP>(p => { p.priceText = price; p.productID = id; });
            Kit.Wire(iap.onPurchaseFaild, sPurchaseFailed, "SetActive", true);
            Kit.Wire(go.Add<Button>().onClick, iap, "MakePurchase");
            return iap;
        }

        static Color Hue(float h)
        {
            h = h % 1 * 6;
            return new Color(Mathf.Clamp01(Mathf.Abs(h - 3) - 1), Mathf.Clamp01(2 - Mathf.Abs(h - 2)), Mathf.Clamp01(2 - Mathf.Abs(h - 4)));
        }

        static GameObject Settings(Transform c, SendSupportEmail mail)
        {
            GameObject page = Kit.Ui("Settings", c, false);
            Transform p = page.transform;
            UISettings ui = page.Add<UISettings>();
            ui.qualityBtn = Choices(p, ui, "SelectQuality", "QualityLow", "QualityMedium", "QualityHigh");
            ui.unitsBtn = Choices(p, ui, "SelectUnits", "Kmh", "Mph");
            ui.controlsBtn = Choices(p, ui, "SelectControl", "ControlButtons", "ControlTilt");
            ui.musicSlider = Kit.Sld("Music", p, 0, 1, 1);
            ui.soundSlider = Kit.Sld("Sound", p, 0, 1, 1);
            Kit.Wire(ui.musicSlider.onValueChanged, ui, "SelectMusic");
            Kit.Wire(ui.soundSlider.onValueChanged, ui, "SelectSound");
            SetSensativeControl sens = page.Add<SetSensativeControl>();
            sens.sens = Kit.Sld("Sensitivity", p, 0.2f, 2, RCC_Settings.Instance.UIButtonSensitivity);
            sens.gravity = Kit.Sld("TiltSensitivity", p, 0.2f, 2, RCC_Settings.Instance.gyroSensitivity);
            Kit.Wire(sens.sens.onValueChanged, sens, "SetSensative");
            Kit.Wire(sens.gravity.onValueChanged, sens, "SetGravity");
            Kit.Label("Version", p).gameObject.Add<UIVersion>();
            B("Support", p, mail, "SendEmail");
            B("SettingsClose", p, page, "SetActive", false);
            return page;
        }

        /// <summary>Option buttons; each clears the marks, then selects its value (which shows its mark).</summary>
        static GameObject[] Choices(Transform p, UISettings ui, string method, params string[] names)
        {
            var marks = new GameObject[names.Length];
            var buttons = new Button[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                buttons[i] = Kit.Ui(names[i], p).Add<Button>();
                marks[i] = Kit.Label(names[i] + "On", buttons[i].transform, "selected", false).gameObject;
            }
            for (int i = 0; i < names.Length; i++)
            {
                foreach (GameObject m in marks) Kit.Wire(buttons[i].onClick, m, "SetActive", false);
                Kit.Wire(buttons[i].onClick, ui, method, i);
                Kit.Wire(buttons[i].onClick, sClick, "ClickSoundPlay");
            }
            return marks;
        }
    }
}
