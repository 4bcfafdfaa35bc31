/*
 * A two-page shop panel. Each BT method shows one page by scaling it to one and the other page to
 * zero.
 */
using UnityEngine;

public class Shop : MonoBehaviour {
    public static Shop instance;
    public Transform shop1;
    public Transform shop2;

    void Start()
    {

        // instance is set only once Start has run, so callers such as PayButton need this object
        // to have started first.
        instance = this;
        shop1 = this.transform.FindChild("Shop1");
        shop2 = this.transform.FindChild("Shop2");
     
        this.transform.localScale = Vector3.one;
        shop2.localScale = Vector3.zero;
        shop1.localScale = Vector3.one;
        
    }

    void Update()
    {

    }

    //切换至商店1
    public void BT_Shop1()
    {
        Debug.Log("BT——Shop1");
        this.transform.localScale = Vector3.one;
        shop1.localScale = Vector3.one;
        shop2.localScale = Vector3.zero;
    }
    //切换至商店2
    public void BT_Shop2()
    {
        Debug.Log("BT——Shop2");
        this.transform.localScale = Vector3.one;
        shop1.localScale = Vector3.zero;
        shop2.localScale = Vector3.one;
    }


}
