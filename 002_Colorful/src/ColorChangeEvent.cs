using UnityEngine;

// class for events interaction colors
public class ColorChangeEvent : MonoBehaviour
{
    // delegate
    public delegate void OnChangeCastomize();
    // event
    public static event OnChangeCastomize onChangeCastomize;
    // metod delete event
    public static void nullEvent()
    {
        onChangeCastomize = null;
    }
    //метод change color
    public static void OnChangeColor()
    {
        if (onChangeCastomize != null)
            onChangeCastomize();
    }
}
