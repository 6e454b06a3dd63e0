// G7's granted products: the billing stand-in only answers unpaid, so this test runs the menu in this
// process with a paid store handed in (as the stand-in allows) and reads what IAPGetItems gave. G10's
// music change, which no screen shows, is read here too.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests.Game
{
    /// <summary>The player's object list and the game's singletons are process-wide: this test runs alone.</summary>
    [CollectionDefinition("GameInProcess", DisableParallelization = true)]
    public sealed class GameInProcessCollection { }

    [Collection("GameInProcess")]
    public sealed class MenuGrantTests : IDisposable
    {
        sealed class PaidStore : UM_InAppClient
        {
            public override void Purchase(string id) { FinishPurchase(new UM_PurchaseResult(true, GetProductById(id))); }
        }

        readonly string mData = Path.Combine(Path.GetTempPath(), "colorful-grant-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void G7_GrantedProductsGiveNitroCashAndCars()
        {
            Application.persistentDataPath = mData;
            UM_InAppPurchaseManager.Client = new PaidStore();
            Host.Scenes.Register();
            Player.RegisterScene("Managers", 99, Host.Persistent.Place);
            Player.LoadScene("Managers");
            Player.LoadScene("MainMenu");
            Player.Run(1);
            foreach (string command in new[] { "click Shop", "wait 0.5", "click BuyCash1", "click BuyNitro3", "click BuyClassB" })
                Host.Commands.Run(command);

            Assert.Equal("13000", GameObject.Find("Cash").GetComponent<Text>().text);
            Assert.Equal("56", GameObject.Find("Nitro").GetComponent<Text>().text);
            Assert.All(CarManager.Instance.cars.Skip(4).Take(4), car => Assert.True(car.isBought));
            Assert.False(CarManager.Instance.cars[8].isBought);
        }

        [Fact]
        public void G10_GameplayMusicStartsOnceTheMenuMusicHasFadedOut()
        {
            new SettingsManager(); // music at full volume
            GameObject go = new GameObject("MusicManager");
            MusicManager music = go.AddComponent<MusicManager>();
            music.source = go.AddComponent<AudioSource>();
            music.menuMusic = new[] { Host.Kit.Clip("menu", 90) };
            music.gameplayMusic = new[] { Host.Kit.Clip("race", 120) };
            music.EnableMenuMusic();
            Player.Run(5);
            music.EnableGamePlayMusic();
            Player.Run(30);
            Assert.Equal("race", music.source.clip.name);
            Assert.True(music.source.isPlaying);
        }

        public void Dispose()
        {
            UM_InAppPurchaseManager.Client = new UM_InAppClient();
            foreach (GameObject go in Player.AllSceneObjects().Where(g => g.transform.parent == null)) Object.DestroyImmediate(go);
            if (Directory.Exists(mData)) Directory.Delete(mData, true);
        }
    }
}
