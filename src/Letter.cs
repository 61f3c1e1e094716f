using UnityEngine;

// A letter button on PanelLetter, named by its letter.
public class Letter : MonoBehaviour
{
    public string Value => gameObject.name;
    public bool IsVowel => "AEIOU".Contains(Value);
    public bool IsOpened { get; set; }

    public void Click()
    {
        GetComponentInParent<LettersManager>().LetterClicked(this);
    }
}
