/*
 * Drives a chapter carousel. On enable it steps back to the nearest unlocked chapter and shows it,
 * and the next and previous buttons or swipes call SelectChapter with a neighbouring index.
 * SelectChapter clamps the index, updates the chapter number, the star count and the arrows, then
 * slides panels. Two MoveUI panels alternate: the visible one moves out while the other comes in
 * from the side of travel, and a separate locked panel stands in for locked chapters. The chapter
 * index lives on the shared Chapters singleton, so this menu both reads and writes it.
 */
using UnityEngine;
using UnityEngine.UI;using SmartLocalization;

public class MenuSelectChapters : MonoBehaviour
{
    public Text currentChapterText; 
    public GameObject ArrowNext;
    public GameObject ArrowPrev;

    public MoveUI firstCharter;
    public MoveUI secondCharter;
    public MoveUI lokedChapter;

    public Text needStarOnLock;

    public Sprite[] spritesMode;

    void OnEnable()
    {
        // Walks currentChapter down until GetCurrentChapter reports an unlocked chapter, so the
        // menu opens on a playable one.
        while (Chapters.Instance.GetCurrentChapter().isLoked)
        {
            Chapters.Instance.currentChapter--;
        }
        SelectChapter(Chapters.Instance.currentChapter);
    }

    void Start()
    {
    }

    void SelectChapter(int num)
    {
        // Ignores the call when both chapter panels are active, or when the locked panel is active
        // together with either one, so a new slide cannot start from these states.
        if (firstCharter.gameObject.activeSelf && secondCharter.gameObject.activeSelf)
        {
            return;
        }
        if (lokedChapter.gameObject.active)
        {
            if (firstCharter.gameObject.activeSelf || secondCharter.gameObject.activeSelf)
            {
                return;
            }
        }

        int currntPrev = Chapters.Instance.currentChapter;
        // Clamp keeps the index in range; for example, NextChapter on the last chapter selects the
        // same index again, which only refreshes the texts and arrows and then returns at the
        // equality check below.
        Chapters.Instance.currentChapter = Mathf.Clamp(num, 0, Chapters.Instance.chapters.Length - 1);
        currentChapterText.text = (Chapters.Instance.currentChapter + 1) + "";
        needStarOnLock.text = Chapters.Instance.countStars + "/" + Chapters.Instance.chapters[Chapters.Instance.currentChapter].needStar;
        if (Chapters.Instance.currentChapter == 0)
        {
            ArrowNext.SetActive(true);
            ArrowPrev.SetActive(false);
        }
        else
        if(Chapters.Instance.currentChapter == Chapters.Instance.chapters.Length - 1)
        {
            ArrowNext.SetActive(false);
            ArrowPrev.SetActive(true);
        }
        else
        {
            ArrowNext.SetActive(true);
            ArrowPrev.SetActive(true);
        }
        if (currntPrev == Chapters.Instance.currentChapter)
        {
            return;
        }
        
        bool locked = Chapters.Instance.chapters[Chapters.Instance.currentChapter].isLoked;
        
        if (!locked)
        {
            // Remembers the most recent unlocked chapter for OpenLastChapter.
            Chapters.Instance.lastOpenChapter = num;
        }
        // Direction sign: moving to a higher chapter gives +1920, so the old panel exits to -1920
        // and the new one enters from +1920; moving lower mirrors this.
        int right = -1920;
        if (currntPrev < Chapters.Instance.currentChapter)
        {
            right = 1920;
        }

        // The active panel leaves and the inactive one is set to enter. The old panel only
        // animates out if the old chapter was unlocked, because a locked chapter was shown by the
        // locked panel instead.
        if (firstCharter.gameObject.activeSelf)
        {
            firstCharter.posOnCompleteOut = new Vector2(-right, firstCharter.posOnCompleteOut.y);
            secondCharter.posOnStartIn = new Vector2(right, secondCharter.posOnStartIn.y);
            if (!Chapters.Instance.chapters[currntPrev].isLoked)
                firstCharter.EnableOut();
            if (!locked)
            {
                secondCharter.gameObject.SetActive(true);
            }
            else
            {
                lokedChapter.gameObject.SetActive(true);
            }
        }
        else
        {
            secondCharter.posOnCompleteOut = new Vector2(-right, secondCharter.posOnCompleteOut.y);
            firstCharter.posOnStartIn = new Vector2(right, firstCharter.posOnStartIn.y);
            if (!Chapters.Instance.chapters[currntPrev].isLoked)
                secondCharter.EnableOut();
            if (!locked)
            {
                firstCharter.gameObject.SetActive(true);
            }
            else 
            {
                lokedChapter.gameObject.SetActive(true);
            }
        }
        // Leaving a locked chapter for an unlocked one slides the locked panel out.
        if (Chapters.Instance.chapters[currntPrev].isLoked && !locked)
        {
            lokedChapter.EnableOut();
        }

        // Reaching the unlocked chapter at index 4, the fifth one, unlocks an achievement through
        // the game-service manager.
        if(Chapters.Instance.GetCurrentChapter().isLoked == false && Chapters.Instance.currentChapter == 4)
        {
            SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("achievement.open5sections");
        }
    }

    public void NextChapter()
    {
        ClickSound.Instance.PlaySound();

        SelectChapter(Chapters.Instance.currentChapter + 1);
    }

    public void PrevChapter()
    {
        ClickSound.Instance.PlaySound();

        SelectChapter(Chapters.Instance.currentChapter - 1);
    }

    public void OpenLastChapter()
    {
        SelectChapter(Chapters.Instance.lastOpenChapter);
    }
    void RightSwipe()
    {
        NextChapter();
    }
    void LeftSwipe()
    {
        PrevChapter();
    }
}
