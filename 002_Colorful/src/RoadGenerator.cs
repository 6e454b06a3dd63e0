/*
 * Builds an endless road toward negative z from pooled pieces placed one prefabWidth apart,
 * starting 30 units ahead of the player in z. Start places countPart pieces, and Update adds one
 * more whenever the player, or failing that the AI car, comes within countPart - 1 widths of the
 * next spawn point. Each piece belongs to a tunnel run or is a random road piece. Tunnel entry and
 * exit send TunelFog and DefaultFog to this object with the player's speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadGenerator : MonoBehaviour
{
    public RoadObject[] roadList, notRepeatList;
    [Space(10f)]
    public RoadObject[] tunelEntrance;
    public RoadObject[] tunelTile;
    public RoadObject[] tunelExit;

    public Vector3 startPosRoad;
    public float prefabWidth;
    public int countPart = 3;

    public int minLenTunel = 7;
    public int maxLenTunel = 20;

    public int probabilityTunel = 30;

    Transform player;
    Transform AIbot;
    bool tunel;

    float posForGenNext;

    int targetNumTunel;
    int countTunel;

    int lastObjectFromNotRepeat = -1;

    void Start ()
    {
        player = GameManager.Instance.player.transform;
        RCC_AICarController findAI = (RCC_AICarController)FindObjectOfType(typeof(RCC_AICarController));
        if (findAI)
        {
            AIbot = findAI.transform;
        }

        gameObject.SendMessage("DefaultFog", 10f, SendMessageOptions.DontRequireReceiver);

        posForGenNext = player.position.z + 30;

        for (int i = 0; i < countPart; i++)
        {
            GenNext();
        }
    }

    void Update ()
    {
        // Example: with prefabWidth 50, countPart 3 and the spawn point at -100, a piece is added
        // once the player's z drops below 0. At most one piece is added per frame.
        if(player.position.z < posForGenNext + (countPart - 1) * prefabWidth)
        {
            GenNext();
        }
        else if (AIbot)
        {
            if (AIbot.position.z < posForGenNext + (countPart - 1) * prefabWidth)
            {
                GenNext();
            }
        }
    }

    void GenNext()
    {
        Vector3 pos = new Vector3(startPosRoad.x, startPosRoad.y, posForGenNext);

        if (tunel)
        {
            // countTunel counts pieces since the entrance, so a target of 7 places seven tiles and
            // then the exit.
            if (countTunel >= targetNumTunel)
            {
                tunelExit[Random.Range(0, tunelExit.Length)].InstObject(pos);
                tunel = false;
                gameObject.SendMessage("DefaultFog", player.GetComponent<RCC_CarControllerV3>().speed, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                tunelTile[Random.Range(0, tunelTile.Length)].InstObject(pos);
            }

            countTunel++;
            
        }
        else if(Random.Range(0, probabilityTunel) == 0 && Chapters.Instance.GetCurrentRace().mode != GameManager.GameMode.Police)
        {
            // This branch is reached with a chance of 1 in probabilityTunel, and never in Police
            // mode.
            tunelEntrance[Random.Range(0, tunelEntrance.Length)].InstObject(pos);
            tunel = true;
            gameObject.SendMessage("TunelFog", player.GetComponent<RCC_CarControllerV3>().speed, SendMessageOptions.DontRequireReceiver);

            countTunel = 0;
            // Integer Random.Range excludes its maximum, so the length runs from minLenTunel to
            // maxLenTunel - 1.
            targetNumTunel = Random.Range(minLenTunel, maxLenTunel);
        }
        else
        {
            int k = Random.Range(0, roadList.Length + notRepeatList.Length);

            if (k < roadList.Length)
            {
                roadList[k].InstObject(pos);
            }
            else
            {
                // k indexes roadList and notRepeatList as one range. A notRepeatList pick equal to
                // the previous k is replaced by roadList[(k - roadList.Length) % roadList.Length],
                // so with 4 road and 2 extra pieces a repeated k of 5 becomes roadList[1].
                // roadList must not be empty here.
                if(lastObjectFromNotRepeat != k)
                    notRepeatList[k - roadList.Length].InstObject(pos);
                else
                    roadList[(k - roadList.Length) % roadList.Length].InstObject(pos);

            }
            
            lastObjectFromNotRepeat = k;
        }
       

        posForGenNext -= prefabWidth;
    }

    [System.Serializable]
    public class RoadObject
    {
        public GameObject prefab;
        public List<GameObject> objectsForPool;

        /// <summary>
        /// Only inactive instances are reused; the first one found is taken. When every instance is
        /// active, a new one is instantiated and added, so the pool grows by one.
        /// </summary>
        public void InstObject(Vector3 pos)
        {
            int k = 0;
            if (HaveObjectForPool())
            {
                k = GetObjectForPool();
            }
            else
            {
                objectsForPool.Add(Instantiate(prefab) as GameObject);
                k = objectsForPool.Count - 1;
            }

            objectsForPool[k].SetActive(true);
            objectsForPool[k].transform.position = pos;
        }

        int GetObjectForPool()
        {
            for (int i = 0; i < objectsForPool.Count; i++)
            {
                if (!objectsForPool[i].activeInHierarchy)
                    return i;
            }

            return 0;
        }

        bool HaveObjectForPool()
        {
            foreach (GameObject g in objectsForPool)
            {
                if (!g.activeInHierarchy)
                    return true;
            }

            return false;
        }
    }
}
