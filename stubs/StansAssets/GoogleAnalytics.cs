// Stand-in for Stan's Assets' Google Analytics plugin (not its code): there is no analytics service here,
// so tracking and every hit the game sends are written to the log.
using UnityEngine;

namespace SA.Analytics.Google
{
    public static class Manager
    {
        static readonly Client sClient = new Client();

        public static Client Client { get { return sClient; } }

        public static void StartTracking()
        {
            Debug.Log("Google Analytics: start tracking");
        }
    }

    public class Client
    {
        internal Client() { }

        public void SendEventHit(string category, string action, string label, int value)
        {
            Debug.Log("Google Analytics: event hit category=" + category + " action=" + action + " label=" + label + " value=" + value);
        }

        public void SendItemHit(string transactionId, string name, string sku, float price, int quantity, string category, string currencyCode)
        {
            Debug.Log("Google Analytics: item hit transaction=" + transactionId + " name=" + name + " sku=" + sku + " price=" + price
                + " quantity=" + quantity + " category=" + category + " currency=" + currencyCode);
        }
    }
}
