/*
 * Supplies the random symbols used by the letter and number viewers. One call returns a random
 * character from the current language's alphabet, and another returns a word from a short list of
 * sides. Both lists are rebuilt from the language system whenever the language changes. Awake adds
 * UpdateLang to LanguigeSystem.listeners, so it relies on that list already existing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Alphabet : MonoBehaviour {

    private string alphabet = "А,Б,В,Г,Д,Е,Ё,Ж,З,И,К,Л,М,Н,О,П,Р,С,Т,У,Ф,Х,Ц,Ч,Ш,Щ,Ы,Э,Ю,Я";
    private string[] alphabetArray;
    private List<char> alpabetChars;
    private string liter = "П,Л,О";
    private string[] literArray;
    private string lastLiter = string.Empty;
    private int count = 0;

    private void Awake() {
        alphabetArray = alphabet.Split(',');
        literArray = liter.Split(',');
        LanguigeSystem.listeners.Add(UpdateLang);
        UpdateLang();
    }

    public string GetRandomSymbol() {
        // Picks evenly from alpabetChars, which UpdateLang fills; if the localized alphabet is
        // empty, the list is empty and index 0 is out of range.
        return alpabetChars[UnityEngine.Random.Range(0, alpabetChars.Count)].ToString();
    }

    private void UpdateLang() {
        alphabet = LanguigeSystem.GetWordByKey("alphabet");
        liter = LanguigeSystem.GetWordByKey("sides");
        alphabetArray = alphabet.Split(',');
        literArray = liter.Split(',');
        // Characters are collected one by one, skipping spaces and commas, so "А, Б,В" yields А, Б
        // and В, and an entry longer than one character becomes separate letters.
        alpabetChars = new List<char>();
        char[] t = alphabet.ToCharArray();
        for (int i =0; i < t.Length; i++) {
            if (t[i] != ' ' && t[i] != ',') {
                alpabetChars.Add(t[i]);
            }
        }
    }

    /// <summary>
    /// Stops one side from appearing more than twice in a row: count holds the run length of
    /// lastLiter, and a third repeat is moved to the next entry, wrapping to 0. Example with three
    /// sides: after two picks of index 2, a third roll of 2 becomes index 0 and count resets to 1.
    /// </summary>
    public string GetSecondLiter() {
    int r = UnityEngine.Random.Range(0, literArray.Length);
        if (literArray[r] == lastLiter) {
            count += 1;
            if (count >= 3) {
                count = 1;
                r += 1;
                if (r > literArray.Length - 1) {
                    r = 0;
                }
            }
        } else {
            count = 1;
        }
        lastLiter = literArray[r];
        return lastLiter;
    }
}
