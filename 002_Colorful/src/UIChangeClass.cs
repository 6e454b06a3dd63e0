/*
 * Slides a highlight bar under the selected class label, fades that label to black and fades the
 * others to white. When script is set, its currentClass overwrites the value every frame, which
 * overrides ChangeClass, NextClass and PrevClass.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChangeClass : MonoBehaviour
{
    public UIChangeCar script;

    public RectTransform substrate;

    public int[]posX = new int[5];

    public Text[] textClass = new Text[5];

    int currentClass = 1;
    void Update()
    {
        if (script)
            currentClass = (int)script.currentClass;
        for(int i = 0; i < posX.Length; i++)
        {
            if (currentClass == i)
            {
                // Lerp with factor 10*deltaTime covers that fraction of the remaining gap each
                // frame (for example, 1/6 at 60 fps), which gives an ease-out.
                substrate.anchoredPosition = Vector2.Lerp(substrate.anchoredPosition, new Vector2(posX[i], substrate.anchoredPosition.y), 10 * Time.deltaTime);
                textClass[i].color = Color.Lerp(textClass[i].color, Color.black, 10 * Time.deltaTime);
            }
            else
            {
                textClass[i].color = Color.Lerp(textClass[i].color, Color.white, 10 * Time.deltaTime);
            }
        }
    }

    public void ChangeClass(int value)
    {
        currentClass = value; 
    }

    public void NextClass()
    {
        currentClass = Mathf.Clamp(currentClass  + 1, 0, posX.Length - 1);
    }

    public void PrevClass()
    {
        currentClass = Mathf.Clamp(currentClass - 1, 0, posX.Length - 1);
    }
}
