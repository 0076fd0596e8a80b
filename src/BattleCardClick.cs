/*
 * Drives one clickable battle card by polling BattleManager.GameState each frame. In the
 * card-select state a first click marks the card selected, which enlarges it and brings its own OK
 * button into view, and a second click on the same card sends its hand to BattleManager and
 * switches the game to the result state. In the result state a selected card moves to a fixed spot
 * and is deselected. A card that is no longer alive gets one shadow object laid over it. The other
 * scripts configure the card through the Set methods; SaveCard and SetDeck write progress to
 * PlayerPrefs.
 */
using UnityEngine;


public class BattleCardClick : MonoBehaviour {

    private const int BattleCardSelect = 4;
    private const int BattleFinalSelect = 5;
    private const int BattleResult = 6;
    private const int BattleEnd = 7;
    private const int BattleSkillSelect = 8;

    public bool isCardSelected;

    public GameObject OKButton;
    private GameObject Okobj;
    private Vector3 OKButtonShowPos;
    private Vector3 OkButtonHidePos = new Vector3(-50.0f, 0.0f, 0.0f);
    /// <summary>
    /// Deck slot number, used only to name the spawned OK button and shadow objects.
    /// </summary>
    private int decknum = 0;
    private int CardNum = 0;
    public bool isCardAlive;
    public bool isShadow;

    public GameObject CardShadow;
    private Vector3 defaultPos;

    private float normalscale = 0.08f;
    private float zoomscale = 0.09f;


    /// <summary>
    /// Hand per card, indexed by CardNum minus one, using the Guu/Tyoki/Paa values below; for
    /// example CardNum 3 gives index 2, which is Tyoki.
    /// </summary>
    private int[] CardHand = {2,2,1,1,0,0,2,2,2,2,1,1,1,1,0,0,0,0,0,1,2};
    private const int Guu = 0;
    private const int Tyoki = 1;
    private const int Paa = 2;
    private int GameState = 99;


    // Use this for initialization
    void Start () {
        defaultPos = transform.position;
        OKButtonShowPos = defaultPos;
        OKButtonShowPos.z -= 1.0f;
        // The OK button has no parent, so the localPosition writes in Update place it in world
        // space; its name uses decknum as it is when Start runs.
        Okobj = Instantiate(OKButton, OkButtonHidePos, Quaternion.identity);
        Okobj.name = "OK" + decknum;
    }

    // Update is called once per frame
    void Update () {
        switch(BattleManager.GameState){
            case BattleCardSelect:
                if (isCardSelected)
                {
                    transform.localScale = new Vector3(zoomscale, zoomscale, zoomscale);
                    Okobj.transform.localPosition = OKButtonShowPos;
                }
                else {
                    transform.localScale = new Vector3(normalscale, normalscale, normalscale);
                    Okobj.transform.localPosition = OkButtonHidePos;
                }
                // Snaps the card back to defaultPos every frame of card selection, so moves made
                // elsewhere do not last in this state.
                transform.position = defaultPos;
                // isShadow limits this to a single shadow per card, whatever the number of frames.
                if(!isCardAlive&&!isShadow)
                {
                    Vector3 shadowpos = defaultPos;
                    shadowpos.z -= 0.01f;
                    GameObject cardshadow = Instantiate(CardShadow, shadowpos, Quaternion.identity);
                    cardshadow.name = "CardShadow" + decknum;
                    // With normalscale 0.08 this gives a scale of 0.2 x 0.32 x 0.8.
                    cardshadow.transform.localScale = new Vector3(2.5f*normalscale, 4f*normalscale, 10f*normalscale);

                    isShadow=true;
                }
                break;
            case BattleResult:
                // Because isCardSelected is cleared here, the move to (-0.2, 1.1) happens once and
                // not on every frame.
                if(isCardSelected){
                    Vector3 temp = transform.position;
                    temp.x = -0.2f;
                    temp.y = 1.1f;
                    transform.position = temp;
                    transform.localScale=new Vector3(normalscale, normalscale, normalscale);
                    isCardSelected = false;
                }
                break;
        }
    }
    public void SetCardNum(int n){
        CardNum = n;
    }

    public void SetDeckNum(int n){
        decknum = n;
    }

    public int GetCardNum(){
        UnityEngine.Debug.Log("GetCardNum"+CardNum);
        return CardNum;
    }

    public void SetGameState(int n){
        GameState = n;
    }
    public bool GetisCardSelected(){
        return isCardSelected;
    }
    public void SetisCardSelected(bool t){
        isCardSelected=t;
    }
    public void SetisCardAlive(bool t){
        isCardAlive=t;
    }
    /// <summary>
    /// Moves the card at once, but OKButtonShowPos keeps the value Start computed.
    /// </summary>
    public void SetDefaultPos(Vector3 v){
        defaultPos.x=v.x;
        defaultPos.y=v.y;
        defaultPos.z=v.z;

        transform.position=defaultPos;
    }

    void OnMouseDown(){
        if(isCardAlive){
            // CardNum must be 1 to 21 before an alive card is clicked, since the lookup subtracts
            // one.
            UnityEngine.Debug.Log("CardNum:"+CardNum+" Hand(Guu=0,Tyoki=1,Paa=2):"+CardHand[CardNum-1]+" isCardSelected:"+isCardSelected);
            switch(BattleManager.GameState){
                case BattleCardSelect:
                    UnityEngine.Debug.Log("BattleCardSelect:CardNum:"+CardNum+" isCardSelected:"+isCardSelected);
                    if(isCardSelected){
                        BattleManager.SetPlayerHand(CardHand[CardNum-1]);
                        BattleManager.SetGameState(BattleResult);
                        isCardAlive=false;
                        GameState=BattleResult;
                    }else{
                        isCardSelected = true;
                        // Passes this card's number to CardManager after selecting it.
                        CardManager.DeSelectCard(CardNum);
                    }
                    UnityEngine.Debug.Log("BattleCardSelect:CardNum:"+CardNum+" isCardSelected:"+isCardSelected);
                    break;
                case BattleResult:
                    break;
            }
        }
    }
    void SaveCard(int n, int r){
        int level = 0;
        level=PlayerPrefs.GetInt("card"+n , 0);
        // Only raises the stored value: with 3 saved, r = 2 leaves it at 3 and r = 5 stores 5.
        if(level<r){
            PlayerPrefs.SetInt("card"+n , r);
            PlayerPrefs.Save();
        }
    }
    void SetDeck(int decknum, int cardnum){
        // The decknum parameter hides the field of the same name.
        PlayerPrefs.SetInt("deck"+decknum, cardnum);

        PlayerPrefs.Save();
    }
}
