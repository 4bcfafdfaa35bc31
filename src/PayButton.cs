/*
 * Drives one shop button. When NO is non-zero, Start fills the labels from TipController.payArray
 * at that index. Pay starts a purchase for NO 1 to 4. The GoldToSilver methods trade 5, 10 or 20
 * coins for 25, 60 or 130 silver, and open shop page 1 when the coin spend fails.
 */
using UnityEngine;

public class PayButton : MonoBehaviour {
    public int NO;
    public UILabel freeCoinLabel;
    public UILabel addCoinLaabel;
    public UILabel priseLabel;
    private Pay pay;
    void OnEnable()
    {

    }

	// Use this for initialization
	void Start () {
        // NO 0 leaves the labels as authored. Any other value indexes payArray directly, so the
        // list needs at least NO + 1 entries.
        if (NO != 0)
        {
            Debug.Log("PayButton" + NO);
            pay = TipController.instance.payArray[NO];
            freeCoinLabel.text = "送" + pay.freeCoin + "个";
            addCoinLaabel.text = string.Empty + pay.addCoin;
            priseLabel.text = pay.Price + "元";
        }
	
	}

    //购买执行函数
    public void Pay()
    {
        
        // A NO outside 1 to 4 starts no purchase.
        if (NO == 1)
        {
            EasySDK.CallPurchases("PAYCODE_PLACEHOLDER_02");  
        }
        else
            if (NO == 2)
            {
                EasySDK.CallPurchases("PAYCODE_PLACEHOLDER_03");  
            }
            else
                if (NO == 3)
                {
                    EasySDK.CallPurchases("PAYCODE_PLACEHOLDER_04");  
                }
                else
                    if (NO == 4)
                    {
                        EasySDK.CallPurchases("PAYCODE_PLACEHOLDER_05");    
                    }


    }

    //金币兑换钻石计划1 5 金币 25钻石
    public void GoldToSilver1()
    {
        Debug.Log("Gold2Silver1");
        // AddCoin refuses to go negative, so silver is granted only after the coins are actually
        // taken. Both labels are then animated to their new totals.
        if (Data.AddCoin(-5))
        {
            Data.AddSilverNum(25);
            TipController.instance.UpdateSilver();
            TipController.instance.UpdateCoin();
        }
        else
        {
            Shop.instance.BT_Shop1();
        }
        
    }

    //金币兑换钻石计划2 10 金币 60 钻石
    public void GoldToSilver2()
    {
        Debug.Log("Gold2Silver2");
        if (Data.AddCoin(-10))
        {
            Data.AddSilverNum(60);
            TipController.instance.UpdateSilver();
            TipController.instance.UpdateCoin();
        }
        else
        {
            Shop.instance.BT_Shop1();
        }
    }

    //金币兑换钻石计划3 20 金币 130钻石
    public void GoldToSilver3()
    {
        Debug.Log("Gold2Silver3");
        if (Data.AddCoin(-20))
        {
            Data.AddSilverNum(130);
            TipController.instance.UpdateSilver();
            TipController.instance.UpdateCoin();
        }
        else
        {
            Shop.instance.BT_Shop1();
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
