/*
 * Drives a character Animator through a loop of random idle actions, one of which shows an ads
 * plane. Animation events call EventEndAnimation when an action finishes; it picks the next action
 * and writes it to five Animator bools. The ads action calls AdsInStart, then AdsOutFinish, then
 * AdsInStart again. The first call shows the plane, and the second hides it and starts the next
 * cycle. The startedAds flag links these calls and is cleared each time a new state is applied.
 */
using UnityEngine;

public class HOBOAnimationController : MonoBehaviour
{

    public GameObject planeAds;
    Animator hobo;
    float timeStartAds;
    bool startedAds;
    HoboState current = new HoboState();
    HoboState last = new HoboState();

    void Start()
    {
        planeAds.SetActive(false);
        hobo = GetComponent<Animator>();
    }

    void EventEndAnimation()
    {
        planeAds.SetActive(false);
        GenerateState();
        SetAnimState();
    }

    void GenerateState()
    {
        last = current;
        current.Generate();
        if (current.ads)
        {
            timeStartAds = Time.time;
        }
    }

    void SetAnimState()
    {
        hobo.SetBool("EnableAds", current.ads);
        hobo.SetBool("EnableMusic", current.music);
        hobo.SetBool("EnableMyCar", current.car);
        hobo.SetBool("EnableStreches", current.streches);
        hobo.SetBool("EnableLookBack", current.lookBack);
        // Cleared so that the first AdsInStart of the new action shows the plane instead of ending
        // the cycle.
        startedAds = false;
    }

    void AdsInStart()
    {
        if (!startedAds)
            planeAds.SetActive(true);
        else
        {
            planeAds.SetActive(false);
            EventEndAnimation();
        }
    }

    void AdsOutFinish()
    {
        startedAds = true;
    }

    private class HoboState
    {
        public bool ads;
        public bool music;
        public bool streches;
        public bool car;
        public bool lookBack;
        public int generated;

        public override bool Equals(object obj)
        {
            return Equals(obj as HoboState);
        }

        /// <summary>
        /// Compares only the five action flags; the generated counter is ignored.
        /// </summary>
        public bool Equals(HoboState state)
        {
            if (ads == state.ads && music == state.music && streches == state.streches && car == state.car && lookBack == state.lookBack)
            {
                return true;
            }
            return false;
        }

        public void Generate()
        {
            ads = false;
            music = false;
            streches = false;
            car = false;
            lookBack = false;

            // The int overload of Random.Range excludes its upper bound, so rand is 0 to 3. A
            // repeat of the previous value is bumped by one, so the same action never plays twice
            // in a row. Example: a previous 3 and a roll of 3 give 4, which is the only way to
            // reach lookBack. Because generated starts at 0, a first roll of 0 gives music.
            int rand = Random.Range(0, 4);
            if (rand == generated)
                generated++;
            else
                generated = rand;

            switch (generated)
            {
                case 0:
                    ads = true;
                    break;
                case 1:
                    music = true;
                    break;
                case 2:
                    streches = true;
                    break;
                case 3:
                    car = true;
                    break;
                case 4:
                    lookBack = true;
                    break;
                default:
                    music = true;
                    break;
            }
        }
    }
}
