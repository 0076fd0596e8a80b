/*
 * Holds the card number and resting local position of one card shown in a deck slot. It offers the
 * same PlayerPrefs helpers for saving card rarity and deck slots as the other card scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeckCard : MonoBehaviour
{
    private const int BattleCardSelect = 4;
    private const int BattleFinalSelect = 5;
    private const int BattleResult = 6;
    private const int BattleEnd = 7;
    private const int BattleSkillSelect = 8;
    private const int Guu = 0;
    private const int Tyoki = 1;
    private const int Paa = 2;

    int CardNum;
    Vector3 defaultPos;
    /// <summary>
    /// Stays 99 until SetGameState is called.
    /// </summary>
    int GameState = 99;
    int[] CardHand = new int[21] { Paa, Paa, Tyoki, Tyoki, Guu, Guu, Paa, Paa, Paa, Paa,
                                            Tyoki, Tyoki, Tyoki, Tyoki, Guu, Guu, Guu,
                                            Guu, Guu, Tyoki, Paa};

    void Start()
    {
        // Uses localPosition, so the default is relative to the parent, unlike CardClick, which
        // works in world space.
        defaultPos = transform.localPosition;

    }

    public void SetCardNum(int n)
    {
        CardNum = n;

    }

    public int GetCardNum()
    {
        Debug.Log("GetCardNum" + CardNum);
        // Logs the number on every read before returning it.
        return CardNum;

    }

    public void SetGameState(int n)
    {
        GameState = n;

    }

    public void SetDefaultPos(Vector3 v)
    {
        defaultPos.x = v.x;
        defaultPos.y = v.y;
        defaultPos.z = v.z;
        transform.localPosition = defaultPos;
    }

    private void SaveCard(int n, int r)
    {
        int a = 0;
        a = PlayerPrefs.GetInt("card" + n, 0);

        // Only raises the stored value and never lowers it; an unsaved card reads 0.
        if (a < r)
        {
            PlayerPrefs.SetInt("card" + n, r);
            PlayerPrefs.Save();
        }

    }

    private void SetDeck(int decknum, int cardnum)
    {
        PlayerPrefs.SetInt("deck" + decknum, cardnum);
        PlayerPrefs.Save();
    }


}
