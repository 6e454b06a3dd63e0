/*
 * Builds a page with MoveUI and a frame with FadeUI, starts both out transitions, and advances
 * game time with Player.Run. The page ends inactive at its out position with one end event. The
 * frame stays active at alpha 0, then fades back in after its delay.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests.Game
{
    /// <summary>The game's UI transitions: the carousels and shop pages rely on a page going inactive once it is out.</summary>
    [Collection("GameInProcess")]
    public sealed class TransitionTests
    {
        [Fact]
        public void OutDeactivatesAfterItsTimeAndRaisesItsEndUnlessTheObjectStays()
        {
            var page = new GameObject("Page");
            page.AddComponent<RectTransform>();
            MoveUI move = page.AddComponent<MoveUI>();
            move.posOnCompleteOut = new Vector2(-1920, 0);
            int ended = 0;
            move.onCompleteOut.AddListener(() => ended++);
            var frame = new GameObject("Frame");
            FadeUI fade = frame.AddComponent<FadeUI>();
            // With this off, the frame must stay active after fading out, with only its
            // CanvasGroup alpha at 0.
            fade.disableOnOut = false;

            move.EnableOut();
            fade.EnableOut();
            Player.Run(0.1f);
            Assert.True(page.activeSelf); // still sliding out on game time
            // This brings the total to 0.4 s, enough for the slide to end.
            Player.Run(0.3f);
            Assert.False(page.activeSelf);
            Assert.Equal(1, ended);
            Assert.Equal(new Vector2(-1920, 0), page.GetComponent<RectTransform>().anchoredPosition);
            Assert.True(frame.activeSelf);
            Assert.Equal(0f, frame.GetComponent<CanvasGroup>().alpha);

            // The 0.2 s delay keeps alpha at 0 after 0.1 s, and alpha reaches 1 by 0.6 s.
            fade.delayIn = 0.2f;
            fade.EnableIn();
            Player.Run(0.1f);
            Assert.Equal(0f, frame.GetComponent<CanvasGroup>().alpha); // waits for delayIn
            Player.Run(0.5f);
            Assert.Equal(1f, frame.GetComponent<CanvasGroup>().alpha);
            // The objects are removed at once so they don't linger for the collection's other
            // tests.
            Object.DestroyImmediate(page);
            Object.DestroyImmediate(frame);
        }
    }
}
