/*
 * Asks UM_ShareUtility to send a support mail with a fixed subject and an empty body.
 */
using UnityEngine;

public class SendSupportEmail : MonoBehaviour
{

    public void SendEmail()
    {
        UM_ShareUtility.SendMail("Street Racing game", "", "support@studio.example");
    }
}
