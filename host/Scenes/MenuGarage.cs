// MainMenu: the garage (classes, cars, stats, buying) with the cars shown in the showroom, and the
// tuning page (paint, body textures, rims, neon, part upgrades).
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Menu
    {
        /// <summary>
        /// Cache of showroom prefabs, built on the first BuildGarage call and reused by later
        /// calls, one per car index.
        /// </summary>
        static GameObject[] sCarPrefabs;

        /// <summary>The showroom cars that UIChangeCar instantiates: an Animator and the car's body and neon materials.</summary>
        static GameObject CarPrefab(int i)
        {
            var car = (CarManager.PlayerCar)i;
            return Kit.Prefab("Showroom_" + car, go =>
            {
                go.Add<Animator>();
                // The neon material's tint is set to opaque white, with every channel at 1.
                Cars.Customizable(go, car).neonMat.SetColor("_TintColor", new Color(1, 1, 1, 1));
            });
        }

        /// <summary>
        /// Fills the given UIChangeCar with one entry per car and builds the garage panel's class
        /// tabs, four car slots, purchase rects and stat bars. Its Play button leads to `chapters`,
        /// and its Tuning button leads to `tuning`. sGaragePanel must already exist, because its
        /// transform is read first.
        /// </summary>
        static void BuildGarage(UIChangeCar cars, GameObject chapters, GameObject tuning)
        {
            Transform g = sGaragePanel.transform;
            // The number of cars follows the length of the manager's cars array. With the data
            // Persistent.Cars places, that is 20.
            int count = CarManager.Instance.cars.Length;
            if (sCarPrefabs == null)
            {
                sCarPrefabs = new GameObject[count];
                for (int i = 0; i < count; i++) sCarPrefabs[i] = CarPrefab(i);
            }
            // allCars is rebuilt on every call. Each entry takes the cached prefab, the shared
            // Kit.Sprite image and the car enum value with the same index.
            cars.allCars = new UIChangeCar.Car[count];
            for (int i = 0; i < count; i++)
                cars.allCars[i] = new UIChangeCar.Car { meshCar = sCarPrefabs[i], imageCar = Kit.Sprite, nameCar = (CarManager.PlayerCar)i };
            // Spawned cars appear at a point 6 units along z under a new Showroom object.
            cars.positionInitCar = Kit.Go("CarPoint", Kit.Go("Showroom").transform, new Vector3(0, 0, 6)).transform;

            GameObject classes = Kit.Ui("Classes", g);
            string[] names = { "A", "B", "C", "D", "VIP" };
            var classTexts = new Text[names.Length];
            for (int i = 0; i < names.Length; i++)
                classTexts[i] = B("Class" + names[i], classes.transform, cars, "ChangeClassCars", i).gameObject.Add<Text>(t => t.text = names[i]);
            classes.Add<UIChangeClass>(u =>
            {
                u.script = cars;
                u.substrate = (RectTransform)Kit.Ui("ClassMarker", classes.transform).transform;
                // The class marker's x position for each class index follows -400 + 200 * index.
                // For example, C (index 2) sits at 0 and VIP (index 4) at 400.
                u.posX = new[] { -400, -200, 0, 200, 400 };
                u.textClass = classTexts;
            });
            // The "new" badge sits on the VIP button, classTexts[4]. The VIP button's click calls
            // Disable on the badge's DisableAfterFirstClick.
            GameObject vipNew = Kit.Label("VipNew", classTexts[4].transform, "new").gameObject;
            vipNew.Add<ScaleUI>();
            Kit.Wire(classTexts[4].GetComponent<Button>().onClick, vipNew.Add<DisableAfterFirstClick>(), "Disable");

            // There are four slots, matching the four cars of each class in Persistent.Cars.
            // uiRect is filled by index here and is not created, so it must already hold at least
            // four entries.
            for (int i = 0; i < 4; i++)
            {
                string n = "Car" + (i + 1);
                Button slot = B(n, g, cars, "ChangeCar", i);
                // Slot i calls ChangeCar with i and is named Car1 to Car4. Its price label and its
                // locked, shown and current markers are children of the slot button.
                cars.uiRect[i] = new UIChangeCar.UICar
                {
                    slotImage = slot.gameObject.Add<Image>(),
                    priceText = Kit.Label(n + "Price", slot.transform),
                    lockedRect = Kit.Label(n + "Locked", slot.transform, "locked").gameObject,
                    selectRect = Kit.Label(n + "Shown", slot.transform, "shown").gameObject,
                    selectCurrentRect = Kit.Label(n + "Current", slot.transform, "current").gameObject,
                };
            }

            // The rects under the cars: owned (tuning), for sale (cash or the class's product), locked, free for a video.
            cars.boughtCarRect = Kit.Ui("OwnedCar", g);
            Leave("Tuning", cars.boughtCarRect.transform, tuning);
            // The for-sale, locked and free-for-a-video rects are all created with false. OwnedCar
            // is created with Kit.Ui's default.
            cars.buingCarRect = Kit.Ui("ForSale", g, false);
            Kit.Label("ForSaleText", cars.buingCarRect.transform, "Buy this car");
            Button buy = B("BuyCar", cars.buingCarRect.transform, cars, "BuyCar");
            Kit.Img("BuyCarIcon", buy.transform);
            Kit.Label("BuyCarPrice", buy.transform);
            // The class product is built twice: once in the for-sale rect (buyClassCarIAP) and
            // once in the locked rect (buyClassCarIAP2).
            cars.buyClassCarIAP = Product("BuyClass", cars.buingCarRect.transform, null);
            cars.lockedCarRect = Kit.Ui("LockedCar", g, false);
            Kit.Img("LockIcon", cars.lockedCarRect.transform);
            Kit.Label("LockedCarText", cars.lockedCarRect.transform);
            cars.buyClassCarIAP2 = Product("UnlockClass", cars.lockedCarRect.transform, null);
            cars.unlockAdsCarRect = Kit.Ui("FreeCar", g, false);
            Kit.Label("FreeCarText", cars.unlockAdsCarRect.transform, "Free for a video");
            B("GetCarByAds", cars.unlockAdsCarRect.transform, cars, "GetCarByAds");

            GameObject stats = Kit.Ui("Stats", g);
            stats.Add<UIParametrsCar>(u =>
            {
                u.carScript = cars;
                // Each stat bar gets its own min and max. With the Persistent data, base speed
                // runs from 180 (car 0) to 332 (car 19), inside 150..400. Base torque runs from
                // 300 to 680, inside 200..900.
                u.speed = Stat("Speed", stats.transform, 150, 400);
                u.accel = Stat("Torque", stats.transform, 200, 900);
                u.controll = Stat("Steer", stats.transform, 20, 55);
                u.brake = Stat("Brake", stats.transform, 1500, 5500);
            });
            // The Play button sits directly on the garage panel, so it is reachable whichever of
            // the four car rects is showing.
            Leave("Play", g, chapters);
        }

        /// <summary>
        /// Each stat has two filled images. Image names ending in Stat go to imgFill, and names
        /// ending in StatNext go to imgFillYellow.
        /// </summary>
        static UIParametrsCar.UICarParametr Stat(string name, Transform parent, float min, float max)
        {
            return new UIParametrsCar.UICarParametr { minValue = min, maxValue = max, imgFill = Kit.Img(name + "Stat", parent, true), imgFillYellow = Kit.Img(name + "StatNext", parent, true) };
        }

        /// <summary>
        /// Builds the tuning page, inactive, with five sub-pages in a fixed order: Paint, Textures,
        /// Rims, Neons, Upgrade. Each sub-page gets a tab, and the page gets a back button.
        /// </summary>
        static GameObject Tuning(Transform c)
        {
            GameObject page = Kit.Ui("Tuning", c, false);
            Transform p = page.transform;
            GameObject[] pages =
            {
                Paint(p),
                TuningShop("Textures", "Texture", p, ItemsCatalog.CategoryItem.BodyCustom),
                TuningShop("Rims", "Rim", p, ItemsCatalog.CategoryItem.Rims),
                TuningShop("Neons", "Neon", p, ItemsCatalog.CategoryItem.Neon),
                Upgrades(p),
            };
            // Each tab shows its own page and is given the other four pages. For example, the Rims
            // tab gets Paint, Textures, Neons and Upgrade.
            var tabs = new Button[pages.Length];
            for (int i = 0; i < pages.Length; i++)
                tabs[i] = Show(pages[i].name + "Tab", p, pages[i], System.Array.FindAll(pages, x => x != pages[i]));
            // The NoPaint label starts hidden on the Paint page, is tagged Kit.Plane, and is
            // handed to UIDisableBodyColor as its hidePlane.
            GameObject noPaint = Kit.Label("NoPaint", pages[0].transform, "This car can't be painted", false).gameObject;
            noPaint.tag = Kit.Plane;
            // tabs[3] is the Neons tab, because of the order of the pages array.
            page.Add<UIDisableNeon>(u => u.btnNeon = tabs[3].gameObject);
            page.Add<UIDisableBodyColor>(u => u.hidePlane = noPaint);
            Back("TuningBack", p, page);
            return page;
        }

        /// <summary>Two lists that slide in turn (a fade out and a move in), their dots, and the arrows.</summary>
        static GameObject List(string name, Transform parent, bool active)
        {
            // Both callers make the first list active and the second inactive, so only one slide
            // shows at the start.
            GameObject list = Kit.Ui(name, parent, active);
            list.Add<MoveUI>();
            list.Add<FadeUI>();
            return list;
        }

        static UIShopChangeLists Dots(Transform parent)
        {
            GameObject dots = Kit.Ui("Dots", parent);
            // This builds two dots, Dot1 and Dot2, one per list. Each has an inactive child named
            // Dot.
            for (int i = 0; i < 2; i++) Kit.Ui("Dot", Kit.Ui("Dot" + (i + 1), dots.transform).transform, false);
            return dots.Add<UIShopChangeLists>();
        }

        static GameObject Paint(Transform p)
        {
            GameObject page = Kit.Ui("Paint", p);
            UIBodyColor paint = page.Add<UIBodyColor>();
            page.Add<Swype>();
            paint.color = new Color[24];
            // Colors 0..11 pass 0, 1/12 … 11/12 to Hue, and 12 and 13 are white and black. Colors
            // 14..23 pass 0, 1/10 … 9/10 to Hue, then each is halved toward black by Color.Lerp at
            // 0.5. For example, i=19 is Hue(0.5) at half brightness.
            for (int i = 0; i < 24; i++) paint.color[i] = i < 12 ? Hue(i / 12f) : i == 12 ? Color.white : i == 13 ? Color.black : Color.Lerp(Hue((i - 14) / 10f), Color.black, 0.5f);
            paint.list1 = List("Colors1", page.transform, true);
            paint.list2 = List("Colors2", page.transform, false);
            for (int i = 0; i < 24; i++)
            {
                GameObject slot = Kit.Img("Color" + (i + 1), (i < 12 ? paint.list1 : paint.list2).transform).gameObject;
                // i % 12 lets both lists use positions 0..11. For example, Color13 (i=12) and
                // Color1 (i=0) both take position 0.
                UIBodyColorSlot s = slot.Add<UIBodyColorSlot>(x => x.defIndexArray = i % 12);
                Kit.Wire(slot.Add<Button>().onClick, s, "Equip");
            }
            paint.nextArrow = B("NextColors", page.transform, paint, "NextSlide").gameObject;
            paint.prevArrow = B("PrevColors", page.transform, paint, "PrevSlide").gameObject;
            paint.indicatorLists = Dots(page.transform);
            GameObject select = Kit.Ui("ColorSelected", page.transform);
            select.Add<FadeUI>(f => f.disableOnOut = false);
            select.Add<UIColorChangeSelect>(u =>
            {
                u.pos = new Vector2[12];
                // The selection marker grid has six columns and two rows. x is -500 + 200 * (i %
                // 6), and y is 100 for the first six and -100 after. For example, i=7 gives (-300,
                // -100).
                for (int i = 0; i < 12; i++) u.pos[i] = new Vector2(-500 + 200 * (i % 6), i < 6 ? 100 : -100);
            });
            return page;
        }

        /// <summary>A tuning shop of the catalog's 12 items of one category, six a list.</summary>
        static GameObject TuningShop(string name, string item, Transform p, ItemsCatalog.CategoryItem category)
        {
            GameObject page = Kit.Ui(name, p, false);
            TuningShopManager shop = page.Add<TuningShopManager>();
            page.Add<Swype>();
            int cat = (int)category;
            // The neon flag also tints each slot image with Hue(i/12). Other shops keep white.
            shop.neonShop = category == ItemsCatalog.CategoryItem.Neon;
            shop.shop = new TuningShopManager.ItemShop[12];
            for (int i = 0; i < 12; i++)
                shop.shop[i] = new TuningShopManager.ItemShop
                {
                    idItem = 100 * (cat + 1) + i,
                    price = Persistent.ItemPrice(cat, i),
                    slotImg = Kit.Sprite,
                    slotImgColor = shop.neonShop ? Hue(i / 12f) : Color.white,
                    indexTexture = category == ItemsCatalog.CategoryItem.BodyCustom ? i : 0,
                    indexRims = category == ItemsCatalog.CategoryItem.Rims ? i : -1,
                };
            shop.list1 = List(name + "1", page.transform, true);
            shop.list2 = List(name + "2", page.transform, false);
            for (int i = 0; i < 12; i++)
            {
                string n = item + (i + 1);
                GameObject slot = Kit.Ui(n, (i < 6 ? shop.list1 : shop.list2).transform);
                // Slots 0..5 go in the first list and 6..11 in the second. i % 6 gives each its
                // position within its slide.
                UIShopSlot s = slot.Add<UIShopSlot>(x => { x.defIndexArray = i % 6; x.countPositionInSlide = 6; });
                Kit.Wire(slot.Add<Button>().onClick, s, "EquipItem");
                s.slotImage = Kit.Img(n + "Image", slot.transform);
                Button buy = B("Buy" + n, slot.transform, s, "BuyItem");
                s.BuyRect = buy.gameObject;
                // The buy button is tagged Kit.Plane, and the price Text lives on the buy button
                // itself.
                buy.tag = Kit.Plane;
                s.priceText = buy.gameObject.Add<Text>();
            }
            shop.nextArrow = B("Next" + name, page.transform, shop, "NextSlide").gameObject;
            shop.prevArrow = B("Prev" + name, page.transform, shop, "PrevSlide").gameObject;
            Dots(page.transform);
            GameObject select = Kit.Ui(name + "Selected", page.transform);
            select.Add<FadeUI>(f => f.disableOnOut = false);
            select.Add<UIShopChangeSelectRect>(u =>
            {
                u.pos = new Vector2[6];
                // The selection marker grid has three columns and two rows. x is -400, 0 or 400,
                // and y is 100 then -100. For example, i=4 gives (0, -100).
                for (int i = 0; i < 6; i++) u.pos[i] = new Vector2(-400 + 400 * (i % 3), i < 3 ? 100 : -100);
            });
            return page;
        }

        /// <summary>The four parts; each opens its window, where the upgrade is bought, timed and skipped.</summary>
        static GameObject Upgrades(Transform p)
        {
            GameObject page = Kit.Ui("Upgrade", p, false);
            string[] parts = { "Speed", "Torque", "Steer", "Brake" };
            for (int i = 0; i < parts.Length; i++)
            {
                string n = parts[i];
                GameObject win = Kit.Ui(n + "Part", page.transform, false);
                // The part type is the loop index, so Speed, Torque, Steer and Brake map to
                // TypePart values 0..3 in that order.
                UIUpgradeCarPart part = win.Add<UIUpgradeCarPart>(u => u.part = (UIUpgradeCarPart.TypePart)i);
                win.Add<ScaleUI>();
                part.nameText = Kit.Label(n + "Name", win.transform, n);
                part.countText = Kit.Label(n + "Count", win.transform);
                // The done label, the buy line and the upgrading panel are all created inactive.
                part.completedImg = Kit.Label(n + "Done", win.transform, "fully upgraded", false).gameObject;
                part.lineUpgarde = Kit.Ui(n + "BuyLine", win.transform, false);
                part.priceText = Kit.Label(n + "Price", part.lineUpgarde.transform);
                B("Buy" + n, part.lineUpgarde.transform, part, "BuyUpgarde");
                part.upgradedImg = Kit.Ui(n + "Upgrading", win.transform, false);
                part.upgradedImg.tag = Kit.Plane;
                part.upgradedImg.Add<FadeUI>();
                part.upgradedTime = Kit.Label(n + "Time", part.upgradedImg.transform);
                B("Skip" + n, part.upgradedImg.transform, part, "SkipInvokeUpgrade");
                B("Close" + n, win.transform, part, "CloseBuyRect");
                // The part's button on the page gets two listeners on the same onClick. The first
                // calls SetActive(true) on the window, and the second, added by Kit.Wire, calls
                // OpenBuyRect.
                Kit.Wire(B(n, page.transform, win, "SetActive", true).onClick, part, "OpenBuyRect");
            }
            return page;
        }
    }
}
