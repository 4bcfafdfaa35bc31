/*
 * A shop offer asset holding the coins granted, the bonus coins and the displayed price.
 */
using UnityEngine;

public class Pay : ScriptableObject {

    public int addCoin;
    public int freeCoin;
    public int Price;

    public Pay()
    {
       
    }
}
