// Stand-in for the phone SDK's bridge (share sheet, feedback page, in-app purchases). No phone is
// here: each call prints what the phone would show. A purchase is never paid: nothing is granted.
using UnityEngine;

public static class EasySDK
{
    public static void CallShare(string text)
    {
        Debug.Log("Share: " + text);
    }

    public static void CallShare(string text, string title)
    {
        Debug.Log("Share (" + title + "): " + text);
    }

    public static void CallFeedBack()
    {
        Debug.Log("Feedback page opens");
    }

    public static void CallPurchases(string code)
    {
        Debug.Log("Purchase requested: " + code + " (unpaid, nothing granted)");
    }
}
