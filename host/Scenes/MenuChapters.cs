// MainMenu: the chapter carousel with its race tiles, the race window that starts a race, and the
// real-money shop.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Menu
    {
        /// <summary>
        /// Builds the hidden chapter page. MenuSelectChapters gets the chapter label, both arrows,
        /// the two race pages and the locked panel, and every race tile receives the race window
        /// passed in.
        /// </summary>
        static GameObject Chapters(Transform c, GameObject raceWindow)
        {
            GameObject page = Kit.Ui("Chapters", c, false);
            Transform p = page.transform;
            MenuSelectChapters select = page.Add<MenuSelectChapters>();
            page.Add<Swype>();
            select.currentChapterText = Kit.Label("Chapter", p);
            select.ArrowNext = B("NextChapter", p, select, "NextChapter").gameObject;
            select.ArrowPrev = B("PrevChapter", p, select, "PrevChapter").gameObject;
            GameObject line = Kit.Ui("ChapterLine", p);
            // The global:: prefix reaches the game's Chapters type, which this method's own name
            // would otherwise hide. One mark is made per entry in its chapters array, so
            // ChapterLine finds as many marks as there are chapters.
            for (int i = 0; i < global::Chapters.Instance.chapters.Length; i++) Kit.Img("ChapterMark" + (i + 1), line.transform);
            line.Add<ChapterLine>(l => { l.hideColor = new Color(0.5f, 0.5f, 0.5f); l.choosedColor = Color.white; l.closedColor = Color.black; l.choosedLokedColor = Color.red; });
            // Only the first race page starts shown; the second starts hidden, so the carousel can
            // bring the next chapter in on it.
            select.firstCharter = Races("Races", p, true, raceWindow);
            select.secondCharter = Races("RacesNext", p, false, raceWindow);
            // The locked panel starts hidden; needStarOnLock is its label for the stars still
            // needed.
            GameObject locked = Kit.Ui("ChapterLocked", p, false);
            Kit.Label("ChapterLockedText", locked.transform, "Locked: collect stars to open");
            select.needStarOnLock = Kit.Label("StarsNeeded", locked.transform);
            select.lokedChapter = locked.Add<MoveUI>();
            // The same count of mode sprites, eight, is given to the race window at 601.
            select.spritesMode = Kit.Sprites(8);
            // Back hides this page, shows the garage panel again and calls UIChangeCar's OnEnable.
            Back("ChaptersBack", p, page);
            return page;
        }

        /// <summary>A chapter's page of four race tiles (the carousel shows the current chapter on one of two).</summary>
        static MoveUI Races(string name, Transform p, bool active, GameObject raceWindow)
        {
            // Each tile gets a numRace from 0 to 3, plus labels, a root holding three star labels,
            // and a complete mark.
            GameObject page = Kit.Ui(name, p, active);
            for (int i = 0; i < 4; i++)
            {
                string n = "Race" + (i + 1);
                GameObject tile = Kit.Ui(n, page.transform);
                RaceRect race = tile.Add<RaceRect>(r => r.numRace = i);
                race.typeRaceText = Kit.Label(n + "Mode", tile.transform);
                race.targetRaceText = Kit.Label(n + "Record", tile.transform);
                race.rootStars = Kit.Ui(n + "Stars", tile.transform).transform;
                for (int s = 0; s < 3; s++) Kit.Label("Star", race.rootStars, "*");
                race.completeRect = Kit.Label(n + "Complete", tile.transform, "complete").gameObject;
                race.modeImage = Kit.Img(n + "Image", tile.transform);
                race.RaceWindow = raceWindow;
                // Tapping the tile calls RaceRect.Play, which has the shared race window to work
                // with.
                Kit.Wire(tile.Add<Button>().onClick, race, "Play");
            }
            return page.Add<MoveUI>();
        }

        /// <summary>The race window; Start fades the curtain out, whose end lets the held race load through.</summary>
        static GameObject RaceWindow(Transform c)
        {
            GameObject window = Kit.Ui("RaceWindow", c, false);
            Transform w = window.transform;
            // The global:: prefix names the game's RaceWindow type, which the enclosing method's
            // name hides.
            global::RaceWindow rw = window.Add<global::RaceWindow>();
            rw.backgroundImage = Kit.Img("RaceBackground", w);
            rw.spritesMode = Kit.Sprites(8);
            rw.typeRaceText = Kit.Label("RaceMode", w);
            rw.describeText = Kit.Label("RaceDescription", w);
            rw.recordText = Kit.Label("Record", Kit.Ui("RecordBox", w).transform);
            GameObject targets = Kit.Ui("Targets", w);
            var texts = new Text[3];
            // The loop runs k from 1 to 3, so star k's target text lands in texts[k - 1]. Each
            // star's target, prize and hidden star mark go to the matching numbered fields.
            for (int k = 1; k <= 3; k++)
            {
                texts[k - 1] = Kit.Label("Target" + k, targets.transform);
                Text prize = Kit.Label("Prize" + k, targets.transform);
                GameObject star = Kit.Label("Star" + k, targets.transform, "*", false).gameObject;
                if (k == 1) { rw.target1star = texts[0]; rw.prize1star = prize; rw.stars1 = star; }
                if (k == 2) { rw.target2star = texts[1]; rw.prize2star = prize; rw.stars2 = star; }
                if (k == 3) { rw.target3star = texts[2]; rw.prize3star = prize; rw.stars3 = star; }
            }
            // UIStarsSubstrateWidth gets all three target texts, with 70 as its default preferred
            // width.
            targets.Add<UIStarsSubstrateWidth>(u => { u.textTargets = texts; u.defPrefferedWidth = 70; });
            B("StartRace", w, rw, "StartButton");
            B("CloseRace", w, window, "SetActive", false);
            // The curtain is a child of the canvas, not of the window, so it stays active when the
            // window closes.
            GameObject curtain = Kit.Ui("Curtain", c);
            // RaceWindow.LoadScene runs only when the curtain's FadeUI finishes fading out. This
            // makes the scene load wait for the fade.
            Kit.Wire(curtain.Add<FadeUI>().onCompleteOut, rw, "LoadScene");
            rw.animChangeScene = curtain;
            return window;
        }

        static GameObject Shop(Transform c)
        {
            GameObject page = Kit.Ui("Shop", c, false);
            Transform p = page.transform;
            UIIAPChangeSelect select = page.Add<UIIAPChangeSelect>();
            // The tab order here fixes the index that each tab button sends, which section sits at
            // which offset, and which posX belongs to each tab.
            string[] tabs = { "Nitro", "Cash", "Cars", "Offer" };
            select.textBtn = new Text[tabs.Length];
            for (int i = 0; i < tabs.Length; i++)
                select.textBtn[i] = B(tabs[i] + "Tab", p, select, "SelectChapter", i).gameObject.Add<Text>(t => t.text = tabs[i]);
            select.rectTransform = (RectTransform)Kit.Ui("TabMarker", p).transform;
            // These are the marker's x positions, one per tab, in the same order as tabs.
            select.posX = new[] { -300f, -100f, 100f, 300f };
            select.content = (RectTransform)Kit.Ui("ShopContent", p).transform;
            var sections = new Transform[tabs.Length];
            for (int i = 0; i < tabs.Length; i++)
            {
                sections[i] = Kit.Ui(tabs[i] + "Section", select.content).transform;
                // Sections sit 1920 apart along x, at 0, 1920, 3840 and 5760, inside the content
                // that the selector moves.
                sections[i].localPosition = new Vector3(1920 * i, 0, 0);
            }
            // This makes four nitro and four cash products, with ids IAP_nitro_1 to IAP_nitro_4
            // and IAP_cash_1 to IAP_cash_4.
            for (int i = 1; i <= 4; i++)
            {
                Product("BuyNitro" + i, sections[0], "IAP_nitro_" + i);
                Product("BuyCash" + i, sections[1], "IAP_cash_" + i);
            }
            string[] classes = { "a", "b", "c", "d", "vip" };
            var classPrices = new Text[classes.Length];
            // The five class products' price texts are kept, so the offer section can sum them at
            // 655.
            for (int i = 0; i < classes.Length; i++)
                classPrices[i] = Product("BuyClass" + classes[i].ToUpper(), sections[2], "IAP_class_" + classes[i]).priceText;
            Kit.Label("OfferText", sections[3], "Every car, every class");
            Product("BuyOffer", sections[3], "IAP_all_cars");
            Text sum = Kit.Label("OfferFullPrice", sections[3]);
            // IAPSumPrice reads the five class prices and writes their total to OfferFullPrice
            // next to the offer's own price.
            sections[3].gameObject.Add<IAPSumPrice>(s => { s.priceForSum = classPrices; s.resultPrice = sum; });
            Text timer = Kit.Label("OfferTimer", sections[3]);
            timer.gameObject.Add<IAPTimer>(t => t.textTimer = timer);
            select.ArrowNext = B("ShopNext", p, select, "NextChapter").gameObject;
            // The previous arrow starts hidden, since the shop opens on the first tab.
            select.ArrowPrev = B("ShopPrev", p, select, "PrevChapter", active: false).gameObject;
            B("Restore", p, page.Add<IAPRestore>(), "RestorePurchase");
            B("ShopClose", p, page, "SetActive", false);
            return page;
        }
    }
}
