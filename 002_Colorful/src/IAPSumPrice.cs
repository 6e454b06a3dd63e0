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
        if (priceForSum[0].text != "load price")
        {
            resultPrice.text = SumToPrice(0, 1);
            for (int i = 2; i < priceForSum.Length; i++)
            {
                resultPrice.text = SumToPrice(resultPrice.text, i);
            }
        }
    }

    string SumToPrice(string str, int num2)
    {
        string[] num1 = str.Split(' ');
        string[] num2Sep = priceForSum[num2].text.Split(' ');
        string char1;
        float result = 0;
        string result2 = string.Empty;
        if (num1.Length > 1)
        {
            if (num1[0].Length > 3)
            {
                char1 = num1[1];
                result = float.Parse(num1[0].Replace(",", ".")) + float.Parse(num2Sep[0].Replace(",", "."));
                result2 = result + " " + char1;
            }
            else
            {
                char1 = num1[0];
                result = float.Parse(num1[1].Replace(",", ".")) + float.Parse(num2Sep[1].Replace(",", "."));
                result2 = char1 + " " + result;
            }
        }
        else
        {
            if (str != "0")
            {
                int numChar = str.IndexOf(",") + 2+1; //после запятой и еще через 1 знак
                char1 = str.Substring(numChar, str.Length - numChar);
                Debug.Log("price " + str.Substring(0, numChar).Replace(",", "."));
                result = float.Parse(str.Substring(0, numChar).Replace(",", ".")) + float.Parse(priceForSum[num2].text.Substring(0, numChar).Replace(",", "."));
                result2 = result + char1;
                result2 = result2.Replace(".", ",");
            }
        }
        return result2;
    }

    string SumToPrice(int num, int num2)
    {
        string[] num1 = priceForSum[num].text.Split(' ');
        string[] num2Sep = priceForSum[num2].text.Split(' ');
        string char1;
        float result = 0;
        string result2 = string.Empty;
        if (num1.Length > 1)
        {
            if (num1[0].Length > 3)
            {
                char1 = num1[1];
                result = float.Parse(num1[0].Replace(",", ".")) + float.Parse(num2Sep[0].Replace(",", "."));
                result2 = result + " " + char1;
            }
            else
            {
                char1 = num1[0];
                result = float.Parse(num1[1].Replace(",", ".")) + float.Parse(num2Sep[1].Replace(",", "."));
                result2 = char1 +" "+ result;
            }
        }
        else
        {
            if (priceForSum[num].text != "0")
            {
                int numChar = priceForSum[num].text.IndexOf(",")+2+1; //после запятой и еще через 1 знак
                char1 = priceForSum[num].text.Substring(numChar, priceForSum[num].text.Length - numChar);
                Debug.Log("price " + priceForSum[num].text.Substring(0, numChar).Replace(",", "."));
                result = float.Parse(priceForSum[num].text.Substring(0, numChar).Replace(",", ".")) + float.Parse(priceForSum[num2].text.Substring(0, numChar).Replace(",", "."));
                result2 = result + char1;
                result2 = result2.Replace(".", ",");
            }
        }
        return result2;
    }
}
