/*
 * Decides what a letter click does, sitting between the letter buttons and PhraseBoard.
 * GameController sets the flags; by them a click reveals the letter, types it in solve mode, or
 * raises OnTryBuyingVowel so the vowel can be bought with coins. UpdateButtons copies the flags
 * onto each Button's interactable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LettersManager : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake from the direct children that have a Letter, in child order.
    /// </summary>
    private readonly List<Letter> letters = new List<Letter>();
    private PhraseBoard PhraseBoard;

    private int typeOfSolve = 1; // 1 picks letters, 2 types the answer
    private bool clickedEnabled = false; // a pick is taken once, until GameController allows the next
    private bool consonantEnabled = false;
    private bool vowelClickedEnabled = false;
    private bool vowelEnabled = false; // a vowel is bought with points, else it is offered for coins
    private bool isDialogOpen = false;

    public event Action<Letter> OnTryBuyingVowel;

    private void Awake()
    {
        PhraseBoard = FindObjectOfType<PhraseBoard>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Letter letter = transform.GetChild(i).GetComponent<Letter>();
            if (letter != null)
            {
                letters.Add(letter);
            }
        }
    }

    private void Start()
    {
        GameController gameController = FindObjectOfType<GameController>();
        // While the vowel dialog is open, every click is ignored.
        gameController.OnDialogVowelOpen += () => isDialogOpen = true;
        gameController.OnDialogVowelClose += () => isDialogOpen = false;
    }

    public void SetTypeOfSolve(int type)
    {
        typeOfSolve = type;
        UpdateButtons();
    }

    public void ClickedEnabled()
    {
        clickedEnabled = true;
    }

    public void ConsonantEnabled(bool enabled)
    {
        consonantEnabled = enabled;
        UpdateButtons();
    }

    public void VovelClickedEnabled(bool enabled)
    {
        vowelClickedEnabled = enabled;
        UpdateButtons();
    }

    public void VowelEnabled(bool enabled)
    {
        vowelEnabled = enabled;
    }

    public void LetterClicked(Letter letter)
    {
        if (isDialogOpen || letter.IsOpened)
        {
            return;
        }
        if (typeOfSolve == 2)
        {
            // In solve mode vowels always type, and consonants only while consonantEnabled.
            if (letter.IsVowel || consonantEnabled)
            {
                PhraseBoard.TypeLetter(letter.Value);
            }
            return;
        }
        // In pick mode a click needs both the one-pick permission and the flag for its kind of
        // letter.
        if (!clickedEnabled || !(letter.IsVowel ? vowelClickedEnabled : consonantEnabled))
        {
            return;
        }
        if (letter.IsVowel && !vowelEnabled)
        {
            // A vowel that can't be bought with points goes to the event, so it can be offered for
            // coins.
            OnTryBuyingVowel?.Invoke(letter);
            return;
        }
        OpenLetter(letter);
    }

    public void BuyVowelWithCoins(Letter letter)
    {
        // Skips all the checks of LetterClicked.
        OpenLetter(letter);
    }

    public void CancelSolvingPhrase()
    {
        PhraseBoard.ClearTypedLetters();
    }

    public void FindConsonantHint()
    {
        foreach (Letter letter in letters)
        {
            // Takes the first match in child order, A before B; when none is left hidden, nothing
            // opens.
            if (!letter.IsVowel && !letter.IsOpened && PhraseBoard.IsHidden(letter.Value))
            {
                OpenLetter(letter);
                return;
            }
        }
    }

    // An opened letter stays off, and after any pick the consonants are off until the next spin.
    private void OpenLetter(Letter letter)
    {
        clickedEnabled = false;
        letter.IsOpened = true;
        consonantEnabled = false;
        UpdateButtons();
        PhraseBoard.OpenLetter(letter.Value, letter.IsVowel);
    }

    private void UpdateButtons()
    {
        foreach (Letter letter in letters)
        {
            // Vowels are also clickable in solve mode.
            bool enabled = letter.IsVowel ? vowelClickedEnabled || typeOfSolve == 2 : consonantEnabled;
            letter.GetComponent<Button>().interactable = enabled && !letter.IsOpened;
        }
    }
}
