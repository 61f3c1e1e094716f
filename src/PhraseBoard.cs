using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PhraseBoard : MonoBehaviour
{
    private const string Vowels = "AEIOU";

    private string phrase; // the phrase to guess
    private char[] shown; // the phrase as shown: '_' for a hidden letter
    private readonly List<int> typed = new List<int>(); // the places filled in solve mode, in order
    private bool consonantEnded = false;

    public event Action<int, bool, string> OnLettersFound; // places opened, is a vowel, the letter
    public event Action OnConsonantEnd; // no hidden consonant is left
    public event Action<int> OnPhraseSolved; // 0 wrong answer, 1 all letters opened, 2 right answer

    private void Start()
    {
        string list = Resources.Load<TextAsset>("Phrases/" + Localize.GetLocalizedString("Dict")).text;
        string[] phrases = list.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        phrase = phrases[UnityEngine.Random.Range(0, phrases.Length)];
        shown = new char[phrase.Length];
        for (int i = 0; i < phrase.Length; i++)
        {
            shown[i] = phrase[i] == ' ' ? ' ' : '_';
        }
        ShowPhrase();
    }

    public bool IsHidden(string letter)
    {
        for (int i = 0; i < phrase.Length; i++)
        {
            if (phrase[i] == letter[0] && shown[i] == '_')
            {
                return true;
            }
        }
        return false;
    }

    // Reveals every place of the letter; a count of 0 is a miss.
    public void OpenLetter(string letter, bool isVowel)
    {
        int found = 0;
        for (int i = 0; i < phrase.Length; i++)
        {
            if (phrase[i] == letter[0] && shown[i] == '_')
            {
                shown[i] = phrase[i];
                found++;
            }
        }
        ShowPhrase();
        OnLettersFound?.Invoke(found, isVowel, letter);

        if (Array.IndexOf(shown, '_') < 0)
        {
            OnPhraseSolved?.Invoke(1);
        }
        else if (!consonantEnded && !HasHiddenConsonant())
        {
            consonantEnded = true;
            OnConsonantEnd?.Invoke();
        }
    }

    // Solve mode: a typed letter fills the next hidden place.
    public void TypeLetter(string letter)
    {
        for (int i = 0; i < shown.Length; i++)
        {
            if (shown[i] == '_')
            {
                shown[i] = letter[0];
                typed.Add(i);
                break;
            }
        }
        ShowPhrase();
    }

    // BackSolveButton: takes the last typed letter off.
    public void RemoveLastLetter()
    {
        if (typed.Count > 0)
        {
            shown[typed[typed.Count - 1]] = '_';
            typed.RemoveAt(typed.Count - 1);
        }
        ShowPhrase();
    }

    public void ClearTypedLetters()
    {
        while (typed.Count > 0)
        {
            RemoveLastLetter();
        }
    }

    // YesSolveButton: a right answer shows the whole phrase; a wrong one takes the typed letters off.
    public void CheckAnswer()
    {
        if (new string(shown) == phrase)
        {
            typed.Clear();
            OnPhraseSolved?.Invoke(2);
        }
        else
        {
            ClearTypedLetters();
            OnPhraseSolved?.Invoke(0);
        }
    }

    private bool HasHiddenConsonant()
    {
        for (int i = 0; i < phrase.Length; i++)
        {
            if (shown[i] == '_' && Vowels.IndexOf(phrase[i]) < 0)
            {
                return true;
            }
        }
        return false;
    }

    private void ShowPhrase()
    {
        GetComponent<Text>().text = string.Join(" ", shown);
    }
}
