/*
 * Each time one level-select button is enabled, it sets itself up. It looks up its collider,
 * label, sprite and rotation tween on itself and its children, shows its level number and a random
 * colour, then styles itself against the highest unlocked level from Data. Earlier levels are
 * clickable and rotating, the frontier level is also enlarged, and later levels are greyed and
 * disabled. ShowReadyPanel hands the chosen level to TipController and writes that level's step
 * target.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour
{
    public int nowLevel;
    public UISprite sprite;
    public UILabel label;
    public TweenRotation tween;
    public BoxCollider boxCollider;
    // The face's own scale, taken the first time it is enlarged as the frontier.
    private Vector3 startScale;
    public string[] boxColor = new string[]{
		"B1",
		"B2",
		"P3",
		"G1",
		"O1",
		"P1",
		"P2",
		"B3"
		
	};

    void OnEnable()
    {
        // Integer Random.Range excludes its max, so this picks an index from 0 to 6.
        int colorIndex = Random.Range(0, 7);
        Debug.Log("maxUnlock" + Data.GetMaxUnlockLevel());
        boxCollider = GetComponentInChildren<BoxCollider>();
        label = GetComponentInChildren<UILabel>();
        sprite = GetComponentInChildren<UISprite>();
        tween = GetComponentInChildren<TweenRotation>();
        this.label.text = this.nowLevel + string.Empty;

        this.sprite.spriteName = this.boxColor[colorIndex];
        tween.enabled = false;
        UpdateDate();
    }
    private void UpdateDate()
    {

        //1.不显示
        //2.半显示
        //3.显示
        if (Data.GetMaxUnlockLevel() > nowLevel)
        {
            boxCollider.enabled = true;
            tween.enabled = true;
            sprite.color = Color.white;
        }
        else
            if (Data.GetMaxUnlockLevel() == nowLevel)
            {
                sprite.color = Color.white;
                // 0.3 larger than the face's own scale, however often the button is enabled.
                if (startScale == Vector3.zero)
                    startScale = sprite.transform.localScale;
                sprite.transform.localScale = startScale + new Vector3(0.3f, 0.3f, 0.3f);


                boxCollider.enabled = true;
                tween.enabled = true;

            }
            else
                if (Data.GetMaxUnlockLevel() < nowLevel)
                {
                    sprite.color = Color.gray;
                    // Locked levels are forced to the grey B3 face, whatever colour OnEnable
                    // picked.
                    sprite.spriteName = "B3";
                    boxCollider.enabled = false;
                    tween.enabled = false;

                }
    }


    public void ShowReadyPanel()
    {
        EffectMusicController.Instance.Play(TipController.instance.btMusic);
        TipController.instance.readyPanelAlpha.PlayForward();
        TipController.instance.nowLv = nowLevel;
        // The target shown uses the same formula as TipController.Start, without the bonus. A
        // level with 12 recorded entries shows round((12 - 2) * 1.6) = 16 steps.
        UILabel label_MissionStep = GameObject.Find("Label_ReadyMission").GetComponent<UILabel>();
        //任务步数为减去所占步数为开始后可重开关卡数量
        label_MissionStep.text = "第" + nowLevel + "关\n" + Mathf.RoundToInt((TipController.instance.LvListArray[nowLevel].button.Count - 2) * 1.6f) + "步内完成";
    }
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
}
