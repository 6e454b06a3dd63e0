/*
 * Shows the player's nitro count and refreshes it while enabled whenever a jump is used or nitro
 * is bought. The handlers attach in OnEnable and detach in OnDisable, so each enable pairs with
 * one removal.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICountJump : MonoBehaviour
{
    public Text countJumpText;

    void OnEnable()
    {
        if (!countJumpText)
        {
            countJumpText = GetComponent<Text>();
        }

        ShowCount();

        GameManager.onUseJump += ShowCount;
        GamePurchaseManager.onPurchaseNitro += ShowCount;
    }

    void ShowCount()
    {
        countJumpText.text = GamePurchaseManager.Instance.GetNitro() + string.Empty;
    }

    public void TestAddJumps()
    {
        GamePurchaseManager.Instance.AddNitro(3);
    }

    void OnDisable()
    {
        GameManager.onUseJump -= ShowCount;
        GamePurchaseManager.onPurchaseNitro -= ShowCount;
    }
}
