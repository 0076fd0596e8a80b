/*
 * Moves a pulsing highlight onto the spot the tutorial wants clicked, following
 * BattleTutorialManager.GameState in FixedUpdate, and advances that state when the highlight
 * itself is clicked. It also owns one OK button, parked at (50, 0, 0) and moved onto the win or
 * tie card once in the matching final-select step, and it spawns a card shadow once in each of the
 * tie-select and end steps. The isReset flag links the two paths: OnMouseDown clears it, so the
 * next state's case sets its base scale once before HighLight pulses from it.
 */
using UnityEngine;

public class TutorialClick : MonoBehaviour {

    /// <summary>
    /// Far off to the side on x; used for every state that has no target.
    /// </summary>
    private Vector3 defaultpos = new Vector3(-50.75f, 0.93f, -9);
    private Vector3 defaultscale = new Vector3(0.2f, 0.12f, 0.1f);

    private Vector3 skillpos = new Vector3(-0.75f, 0.93f, -9);
    private Vector3 skillscale = new Vector3(0.2f, 0.12f, 0.1f);

    private Vector3 okpos = new Vector3(0.22f, 0.68f, -9.3f);
    private Vector3 okscale = new Vector3(0.4f, 0.22f, 0.1f);

    private Vector3 winpos = new Vector3(-0.75f, 0.65f, -9.05f);
    private Vector3 winscale = new Vector3(0.24f, 0.37f, 0.1f);

    private Vector3 tiepos = new Vector3(-0.15f, 0.655f, -9.05f);
    private Vector3 tiescale = new Vector3(0.24f, 0.37f, 0.1f);


    private bool isReset = false;
    public GameObject CardShadow;
    private bool isWinCardShadow = false;
    private bool isTieCardShadow = false;
    public GameObject OKButton;
    private GameObject OKobj;
    private bool isWinCardOk = false;
    private bool isTieCardOK = false;

    /// <summary>
    /// Unit for the shadow scale: 2.5, 4 and 10 times 0.08 give (0.2, 0.32, 0.8).
    /// </summary>
    private float normalscale = 0.08f;

    Vector3 okdefaultpos = new Vector3(50, 0, 0);



    // Use this for initialization
    void Start()
    {
        transform.position = defaultpos;
        transform.localScale = defaultscale; 
        // Created once with no parent, so the localPosition set below is also its world position.
        OKobj = Instantiate(OKButton, okdefaultpos, Quaternion.identity);
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Position is reapplied on every fixed step, but scale is set only while isReset is false,
        // so HighLight can keep growing it.
        switch (BattleTutorialManager.GameState)
        {
            case BattleTutorialManager.TutorialSkill:
                transform.position = skillpos;
                // If a state is entered while isReset is still true, the previous scale carries
                // over: HighLight snaps down to the base when the scale is above 110 percent, or
                // climbs from it when it is smaller.
                if (!isReset)
                {
                    transform.localScale = skillscale;
                    isReset = true;
                }
                HighLight(skillscale);
                break;
            case BattleTutorialManager.TutorialSkillMessage:
                transform.position = okpos;
                if (!isReset)
                {
                    transform.localScale = okscale;
                    isReset = true;
                }
                HighLight(okscale);
                break;

            case BattleTutorialManager.TutorialWinSelect:
                transform.position = winpos;
                if (!isReset)
                {
                    transform.localScale = winscale;
                    isReset = true;
                }
                HighLight(winscale);
                break;
            case BattleTutorialManager.TutorialWinFinalSelect:
                transform.position = winpos;
                if (!isReset)
                {
                    transform.localScale = winscale;
                    isReset = true;
                }
                HighLight(winscale);
                //OKボタン表示
                if (!isWinCardOk)
                {
                    OKobj.transform.localPosition = winpos;
                    isWinCardOk = true;
                }
                break;
            case BattleTutorialManager.TutorialTieSelect:
                // The shadow covers the win card, at x -0.75 like winpos, once the tutorial moves
                // on to the tie card.
                if (!isWinCardShadow)
                {
                    GameObject CardShadowObj = Instantiate(CardShadow, new Vector3(-0.75f, 0.66f, -9.0f), Quaternion.identity);
                    CardShadowObj.transform.localScale = new Vector3(2.5f * normalscale, 4.0f * normalscale, 10.0f * normalscale);
                    isWinCardShadow = true;
                }
                transform.position = tiepos;
                if (!isReset)
                {
                    transform.localScale = tiescale;
                    isReset = true;
                }
                HighLight(tiescale);
                break;
            case BattleTutorialManager.TutorialTieFinalSelect:
                transform.position = tiepos;
                if (!isReset)
                {
                    transform.localScale = tiescale;
                    isReset = true;
                }
                HighLight(tiescale);
                //OKボタン表示
                if (!isTieCardOK)
                {
                    OKobj.transform.localPosition = tiepos;
                    isTieCardOK = true;
                }
                break;
            case BattleTutorialManager.BattleEnd:
                // At x about -0.15, matching tiepos, so the tie card is covered when the battle
                // ends.
                if (!isTieCardShadow)
                {
                    GameObject CardShadowObj = Instantiate(CardShadow, new Vector3(-0.14999998f, 0.66f, -9.0f), Quaternion.identity);
                    CardShadowObj.transform.localScale = new Vector3(2.5f * normalscale, 4.0f * normalscale, 10.0f * normalscale);
                    isTieCardShadow = true;
                }
                break;
            // Any other state resets position and scale on every step and sends the OK button back
            // to (50, 0, 0); isReset is left as it is.
            default:
                transform.position = defaultpos;
                transform.localScale = defaultscale;
                OKobj.transform.localPosition = okdefaultpos;

                break;
        }
    }

    /// <summary>
    /// Each case advances the tutorial step; both final selects lead to BattleResult.
    /// </summary>
    private void OnMouseDown()
    {

        // Looked up on each click; the variable is reused below for the skill message object.
        GameObject TutorialManager = GameObject.Find("BattleTutorialManager");

        switch (BattleTutorialManager.GameState)
        {
            //スキルを押す
            case BattleTutorialManager.TutorialSkill:
                isReset = false;
                //スキルをクリック
                TutorialManager.GetComponent<BattleTutorialManager>().ShowSkillMessage();
                BattleTutorialManager.GameState = BattleTutorialManager.TutorialSkillMessage;
                break;
            //OKを押す
            case BattleTutorialManager.TutorialSkillMessage:
                // GameState is not changed in this case.
                isReset = false;
                //OKをクリック
                TutorialManager.GetComponent<BattleTutorialManager>().UseSkill();
                
                //skillメッセージを削除
                TutorialManager = GameObject.Find("TutorialSkillMessage(Clone)");
                // Instantiated objects get the (Clone) suffix, so this finds the instantiated
                // TutorialSkillMessage prefab by that name.
                Destroy(TutorialManager);

                break;
            //消すを押す
            case BattleTutorialManager.TutorialWinSelect:
                //ボタンを消す
                isReset = false;
                // Hides the OK button before the win final-select step, whose FixedUpdate case
                // moves it onto the win card.
                OKobj.transform.localPosition = new Vector3(50, 0, 0);
                BattleTutorialManager.GameState = BattleTutorialManager.TutorialWinFinalSelect;
                break;
            case BattleTutorialManager.TutorialWinFinalSelect:
                isReset = false;
                BattleTutorialManager.GameState = BattleTutorialManager.BattleResult;
                break;
            case BattleTutorialManager.TutorialTieSelect:
                isReset = false;
                //OKボタンを表示
                BattleTutorialManager.GameState = BattleTutorialManager.TutorialTieFinalSelect;
                break;
            case BattleTutorialManager.TutorialTieFinalSelect:
                BattleTutorialManager.GameState = BattleTutorialManager.BattleResult;
                isReset = false;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Grows x and y by one twentieth of 10 percent of the base per call and wraps back to the base
    /// once past 110 percent; z is untouched. For skillscale x of 0.2, the limit is 0.22 and the
    /// step is 0.001, so one pulse takes about 21 calls.
    /// </summary>
    private void HighLight(Vector3 scale)
    {
        Vector3 bigscale = scale;
        bigscale.x = scale.x * 1.1f;
        bigscale.y = scale.y * 1.1f;

        Vector3 highscale = transform.localScale;

        highscale.x += ((bigscale.x - scale.x) / 20);
        if (highscale.x > bigscale.x)
        {
            highscale.x = scale.x;
        }
        highscale.y += ((bigscale.y - scale.y) / 20);
        if (highscale.y > bigscale.y)
        {
            highscale.y = scale.y;
        }
        transform.localScale = highscale;
    }
}
