/*
 * Static helpers keep the player's coin, silver, key and unlocked-level counts, plus a one-shot
 * bonus step count, in SSWPrefs. Each static method calls SSWPrefs.Init with the same id first,
 * because SSWPrefs refuses reads and writes until Init has run. The Add methods read the count,
 * add a signed amount and write it back only if the result is not negative. They return false
 * otherwise, so callers can treat a failed spend as not enough.
 */
using UnityEngine;

public class Data : MonoBehaviour {
    private static string Id = "SSW_APP_ID_PLACEHOLDER";
    //获取金币数量
    public static int GetCoinNum()
    {
        SSWPrefs.Init(Id);
        return SSWPrefs.GetInt("coin");
    }
    //增加金币
    public static bool AddCoin(int num)
    {
        SSWPrefs.Init(Id);
        int nowCoinNum = SSWPrefs.GetInt("coin");
        nowCoinNum += num;
        // A spend larger than the balance leaves the stored value unchanged. For example, 3 coins
        // with num -5 gives -2, so nothing is saved and false is returned.
        if (nowCoinNum >= 0)
        {
            SSWPrefs.SetInt("coin", nowCoinNum);
            return true;
        }
        else
        {
            return false;
        }
       
    }
    //获取钻石数量
    public static int GetSilverNum()
    {
        SSWPrefs.Init(Id);
        return SSWPrefs.GetInt("silver");
    }
    //增加钻石
    public static bool AddSilverNum(int num)
    {
        SSWPrefs.Init(Id);
        int nowSilverNum = SSWPrefs.GetInt("silver");
        nowSilverNum += num;
        if (nowSilverNum >= 0)
        {
            Debug.Log("SilverNum " + nowSilverNum);
            SSWPrefs.SetInt("silver", nowSilverNum);
            return true;
        }
        else
        {
            return false;
        }

    }

    //获取钥匙数量
    public static int GetKeysNum()
    {
        SSWPrefs.Init(Id);
        return SSWPrefs.GetInt("key");
    }
    //增加钥匙
    public static bool AddKey(int num)
    {
        SSWPrefs.Init(Id);
        int nowKeyNum = SSWPrefs.GetInt("key");
        nowKeyNum += num;
        if (nowKeyNum >= 0)
        {
            Debug.Log("KeyNum " + nowKeyNum);
            SSWPrefs.SetInt("key", nowKeyNum);
            return true;
        }
        else
        {
            return false;
        }

    }
    //获取关卡数量
    public static int GetMaxUnlockLevel()
    {
        SSWPrefs.Init(Id);
        // The default of 1 means a fresh install starts with level 1 unlocked.
        return SSWPrefs.GetInt("maxLevel", 1);
    }
    //更新最大关卡数量
    public static void AddUnlockLevel()
    {
        SSWPrefs.Init(Id);
        int nowMaxLevel = SSWPrefs.GetInt("maxLevel", 1);
        nowMaxLevel++;
        SSWPrefs.SetInt("maxLevel", nowMaxLevel);
        Debug.Log("maxUnlockLevel" + nowMaxLevel);
    }

    public static void SetAddStep(int step)
    {
        SSWPrefs.Init(Id);
        SSWPrefs.SetInt("step", step);
    }
    public static int GetAddStep()
    {
        SSWPrefs.Init(Id);
        int step = SSWPrefs.GetInt("step",0);
        // This consumes the bonus. A stored non-zero value is returned once and reset to 0, so the
        // next call gives 0.
        if (step == 0)
        {
            return 0;
        }
        else
        {
            SSWPrefs.SetInt("step",0);
            return step;
        }
    }
    void Start()
    {

    }

    void Update()
    {

    }
}
