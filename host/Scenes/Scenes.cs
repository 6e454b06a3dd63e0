// The scenes that the scripts name, registered by name and build index as the build settings would.
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        public static void Register()
        {
            Player.RegisterScene("LoadingScene", 0, LoadingScene);
            Player.RegisterScene("MainMenu", 1, Menu.Build);
            Player.RegisterScene("Level_01", 2, () => Levels.Build("Level_01"));
            Player.RegisterScene("Level_02", 3, () => Levels.Build("Level_02"));
            Player.RegisterScene("Level_03", 4, () => Levels.Build("Level_03"));
            Player.RegisterScene("TestDrive", 5, () => Levels.Build("TestDrive"));
        }

        /// <summary>Scene 0: the persistent managers (first load only), the loading bar, tips and mode title.</summary>
        static void LoadingScene()
        {
            Persistent.Place();
            GameObject canvas = Kit.Ui("Canvas", null);
            UnityEngine.UI.Image background = Kit.Img("Background", canvas.transform);
            UnityEngine.UI.Image fill = Kit.Img("LoadingBar", canvas.transform, fill: true);
            UnityEngine.UI.Text tips = Kit.Label("Tips", canvas.transform);
            UnityEngine.UI.Text mode = Kit.Label("Mode", canvas.transform);
            canvas.Add<global::LoadingScene>(l =>
            {
                l.backgroundImage = background;
                l.fillLoading = fill;
                l.tipsText = tips;
                l.typeRaceText = mode;
                l.spritesMode = Kit.Sprites(8);
            });
        }
    }
}
