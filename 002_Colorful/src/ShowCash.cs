/*
 * Shows the player's cash on this object's Text. The value refreshes on each enable and whenever
 * the purchase manager raises onPurchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowCash : MonoBehaviour
{
    Text cashText;

    void Start()
    {
        GamePurchaseManager.onPurchase += UpdateCash;
    }

    void OnEnable()
    {
        // OnEnable runs before Start, so the Text is fetched here when it is first needed.
        if (!cashText)
        {
            cashText = GetComponent<Text>();
        }
        cashText.text = GamePurchaseManager.Instance.GetCash() + string.Empty;
    }

    void UpdateCash()
    {
        OnEnable();
    }

    void OnDestroy()
    {
        GamePurchaseManager.onPurchase -= UpdateCash;
    }
}
