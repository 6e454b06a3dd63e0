/*
 * Installs the inspector-configured chapter data as the shared Chapters instance, keeps it across
 * scenes and loads saved progress. When the stored version differs from the app's, races with no
 * stars are replaced by their inspector copies, so earned progress stays while those races pick up
 * new settings. Afterwards every race gets its mode, the starting star total is stored for the
 * quit analytics, and ads are initialised.
 */
using UnityEngine;

public class ChaptersMono : MonoBehaviour
{

    public Chapters initChapters;

    void Awake()
    {
        for(int i = 0;i<initChapters.chapters.Length;i++)
        {
        }
        Chapters.Instance = initChapters;
        DontDestroyOnLoad(gameObject);
        SaveLoadData.LoadChapters();

        if (Application.version != Chapters.Instance.version)
        {
            ReplaceRaceParametrs();
        }
        Chapters.Instance.SetModeToRace();
        initChapters = Chapters.Instance;
        // Read by CarManagerMono when the application quits.
        PlayerPrefs.SetInt("StartSessionStars", Chapters.Instance.countStars);
        UnityAds.Instance.Init();
    }

    void SetInit()
    {
        for (int x = 0; x < initChapters.chapters.Length; x++)
        {
            for (int y = 0; y < initChapters.chapters[x].races.Length; y++)
            {
                initChapters.chapters[x].races[y].starsReqirements[0].distanceToFinish = 1000 + 300*x*Mathf.Sqrt(x+1);
                // For chapter 0 the distance is 1000 m at 120 km/h (33.3 m/s), giving 30 s for
                // entry 2, then 22 s for entry 1 and 15 s for entry 0.
                initChapters.chapters[x].races[y].starsReqirements[2].time = (int)(initChapters.chapters[x].races[y].starsReqirements[0].distanceToFinish/((120 + 20*x)/3.6f));
                initChapters.chapters[x].races[y].starsReqirements[1].time = (int)(initChapters.chapters[x].races[y].starsReqirements[2].time*0.75f);
                initChapters.chapters[x].races[y].starsReqirements[0].time = (int)(initChapters.chapters[x].races[y].starsReqirements[2].time * 0.5f);
            }
        }
    }

    void ReplaceRaceParametrs()
    {
        for (int x = 0; x < Chapters.Instance.chapters.Length; x++)
        {
            for (int y = 0; y < Chapters.Instance.chapters[x].races.Length; y++)
            {
                // Only races without stars are swapped, and initChapters must have at least as
                // many chapters and races as the loaded data.
                if(Chapters.Instance.chapters[x].races[y].stars == 0)
                {
                    Chapters.Instance.chapters[x].races[y] = initChapters.chapters[x].races[y];
                }
            }
        }
        Chapters.Instance.version = Application.version;
        SaveLoadData.SaveChaters();
    }



    void OnApplicationQuit()
    {


    }
}
