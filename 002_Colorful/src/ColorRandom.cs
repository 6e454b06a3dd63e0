/*
 * Recolours each listed car with one randomly picked paint. Start raises the action flag, and the
 * next Update applies the paint and clears the flag, so raising it again repaints with a new pick.
 */
using UnityEngine;

public class ColorRandom : MonoBehaviour
{

    public Material[] paints;
    public GameObject[] car;
    public bool action = false;
    public int materialId = 1;
    void Start()
    {
        action= true;
    }

    void Update()
    {
        if (action)
        {
            int rand = Random.Range(0, paints.Length);
            if (car.Length > 0)
                for (int i = 0; i < car.Length; i++)
                {
                    Material[] materials = car[i].GetComponent<Renderer>().materials;
                    // With materialId 1 and a renderer that holds a single material, 0 < 1 is
                    // true, so slot 0 is painted instead.
                    if (materials.Length - 1 < materialId)
                    {
                        materials[0] = paints[rand];
                    }
                    else
                    {
                        materials[materialId] = paints[rand];
                    }
                    
                    // The materials getter returns a copied array, so the edited array has to be
                    // assigned back before the change shows.
                    car[i].GetComponent<Renderer>().materials = materials;
                }

            action = false;
        }
    }
}
