/*
 * Adds up the localized price strings shown in several Text fields and writes the total into
 * resultPrice, keeping the currency format. OnEnable starts a coroutine that waits for the end of
 * the frame. If the first price still shows the placeholder, it skips the sum. Otherwise it folds
 * the prices from left to right: the first two are added by index, and each later one is added to
 * the running text. Both SumToPrice overloads parse the same three price layouts and differ only
 * in where the first operand comes from.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class IAPSumPrice : MonoBehaviour {

    public Text[] priceForSum;
    public Text resultPrice;

	void OnEnable () {
        StartCoroutine(SumPrices());
	}

    IEnumerator SumPrices()
    {
        yield return new WaitForEndOfFrame();
        // Compares against the placeholder that IAP writes before prices load; only the first
        // entry is checked.
        if (priceForSum[0].text != "load price")
        {
            resultPrice.text = SumToPrice(0, 1);
            for (int i = 2; i < priceForSum.Length; i++)
            {
                resultPrice.text = SumToPrice(resultPrice.text, i);
            }
        }
    }

    /// <summary>
    /// Adds the price at secondIndex to a running total text in the same layout as the prices.
    /// </summary>
    string SumToPrice(string str, int secondIndex)
    {
        string[] firstParts = str.Split(' ');
        string[] secondParts = priceForSum[secondIndex].text.Split(' ');
        string currency;
        float result = 0;
        string resultString = string.Empty;
        if (firstParts.Length > 1)
        {
            // A first word longer than three characters is taken as the amount, as in "1,99 USD";
            // otherwise it is the currency, as in "USD 1,99". Commas become dots before parsing,
            // and the second price is read from the same word position.
            if (firstParts[0].Length > 3)
            {
                currency = firstParts[1];
                result = float.Parse(firstParts[0].Replace(",", ".")) + float.Parse(secondParts[0].Replace(",", "."));
                resultString = result + " " + currency;
            }
            else
            {
                currency = firstParts[0];
                result = float.Parse(firstParts[1].Replace(",", ".")) + float.Parse(secondParts[1].Replace(",", "."));
                resultString = currency + " " + result;
            }
        }
        else
        {
            // A running total of exactly "0" skips the sum and returns an empty string.
            if (str != "0")
            {
                // For a price with no space, the amount is taken to end two characters after the
                // comma. Example: "1,99€" has its comma at index 1, so numChar is 4, the amount is
                // "1,99" and the currency is "€". Adding "2,49€" gives 4.48, written back as
                // "4,48€".
                int numChar = str.IndexOf(",") + 2+1; //после запятой и еще через 1 знак
                currency = str.Substring(numChar, str.Length - numChar);
                Debug.Log("price " + str.Substring(0, numChar).Replace(",", "."));
                // The second price is cut at the same position, so both prices need the same
                // number of digits before the comma.
                result = float.Parse(str.Substring(0, numChar).Replace(",", ".")) + float.Parse(priceForSum[secondIndex].text.Substring(0, numChar).Replace(",", "."));
                resultString = result + currency;
                resultString = resultString.Replace(".", ",");
            }
        }
        return resultString;
    }

    string SumToPrice(int firstIndex, int secondIndex)
    {
        string[] firstParts = priceForSum[firstIndex].text.Split(' ');
        string[] secondParts = priceForSum[secondIndex].text.Split(' ');
        string currency;
        float result = 0;
        string resultString = string.Empty;
        if (firstParts.Length > 1)
        {
            if (firstParts[0].Length > 3)
            {
                currency = firstParts[1];
                result = float.Parse(firstParts[0].Replace(",", ".")) + float.Parse(secondParts[0].Replace(",", "."));
                resultString = result + " " + currency;
            }
            else
            {
                currency = firstParts[0];
                result = float.Parse(firstParts[1].Replace(",", ".")) + float.Parse(secondParts[1].Replace(",", "."));
                resultString = currency +" "+ result;
            }
        }
        else
        {
            if (priceForSum[firstIndex].text != "0")
            {
                int numChar = priceForSum[firstIndex].text.IndexOf(",")+2+1; //после запятой и еще через 1 знак
                currency = priceForSum[firstIndex].text.Substring(numChar, priceForSum[firstIndex].text.Length - numChar);
                Debug.Log("price " + priceForSum[firstIndex].text.Substring(0, numChar).Replace(",", "."));
                result = float.Parse(priceForSum[firstIndex].text.Substring(0, numChar).Replace(",", ".")) + float.Parse(priceForSum[secondIndex].text.Substring(0, numChar).Replace(",", "."));
                resultString = result + currency;
                resultString = resultString.Replace(".", ",");
            }
        }
        return resultString;
    }
}
