/*
 * Resizes this rect by how far the widest target text differs from an inspector-set preferred
 * width. It measures on each enable, against the width captured in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStarsSubstrateWidth : MonoBehaviour {

    public Text[] textTargets;
    public int defPrefferedWidth;
    float defWidth;

	void Awake () {
	    defWidth = gameObject.GetComponent<RectTransform>().sizeDelta.x;

	}
	
  
    void OnEnable()
    {
        if (defPrefferedWidth != MaxPrefferedWidth())
        {
            // A default width of 200, defPrefferedWidth of 80 and a widest text of 110 give a
            // width of 230.
            float deltaWidth = MaxPrefferedWidth() - defPrefferedWidth;
            GetComponent<RectTransform>().sizeDelta = new Vector2(defWidth + deltaWidth,GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    float MaxPrefferedWidth()
    {
        // The search starts from the first text, so textTargets must not be empty.
        float max = textTargets[0].preferredWidth;
        for (int i = 0; i < textTargets.Length; i++)
        {
            if (textTargets[i].preferredWidth > max)
            {
                max = textTargets[i].preferredWidth;
            }

        }
        return max;
    }
}
