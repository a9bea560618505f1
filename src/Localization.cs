/*
 * Parses a tab-separated table from the local3 resource once and caches one column, chosen by
 * system language, as a list indexed by TextType. localizeNode writes the looked-up string into a
 * UI Text on Awake. ForceNext steps a forced column through 1 to 11, starting at 2, and drops the
 * cache so the next Get reparses with that column.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class localize
{
    public static List<string> translated = null;
    public localize()
    {
    }

    static TextAsset bindata;
    static int forcedIndex = -1;
    public static void ForceNext()
    {
        if (forcedIndex < 0)
        { 
            forcedIndex = 1;
        }

        forcedIndex++;
        if (forcedIndex > 11)
        { forcedIndex = 1; }

        translated.Clear();
        translated = null;

    }
    public static string Get(TextType type)
    {
        if (translated == null)
        {
            translated = new List<string>();

            // Column 1 is used for any language not listed, and each match below overwrites it.
            int language = 1;

            if (Application.systemLanguage == SystemLanguage.English) language = 1;
            if (Application.systemLanguage == SystemLanguage.Russian) language = 2;
            if (Application.systemLanguage == SystemLanguage.ChineseTraditional) language = 3;
            if (Application.systemLanguage == SystemLanguage.ChineseSimplified) language = 4;
            if (Application.systemLanguage == SystemLanguage.Chinese) language = 4;
            if (Application.systemLanguage == SystemLanguage.Japanese) language = 5;
            if (Application.systemLanguage == SystemLanguage.French) language = 6;
            if (Application.systemLanguage == SystemLanguage.German) language = 7;
            if (Application.systemLanguage == SystemLanguage.Spanish) language = 8;
            if (Application.systemLanguage == SystemLanguage.Korean) language = 9;
            if (Application.systemLanguage == SystemLanguage.Italian) language = 10;
            if (Application.systemLanguage == SystemLanguage.Portuguese) language = 11;

            if (bindata == null) bindata = Resources.Load("local3") as TextAsset;

            string[] lines = bindata.text.Split('\n');
            string[] split = { "\t" };
            // Starting at 1 skips the header row, so translated[k] holds the text from line k+1.
            for (int i = 1; i < lines.Length; i++)
            {
                string[] words = lines[i].Split(split, StringSplitOptions.None);

                if (forcedIndex>0)
                {
                    // A column forced by ForceNext overrides the system-language column.
                    translated.Add(words[forcedIndex]);
                }
                else translated.Add(words[language]);

            }
        }
        // The TextType value is the row position; for example, value 0 returns the first row after
        // the header.
        return translated[((int)type)];
    }

    void Update()
    {
    }


}

public class localizeNode : MonoBehaviour
{
    public TextType type;
    public bool Caps;
    public bool AppendNewLine;
    public string AppendText = string.Empty;

    /// <summary>
    /// Caps uppercases the text before the optional newline and AppendText are added; for example,
    /// "play" with Caps and AppendText "!" becomes "PLAY!".
    /// </summary>
    void Awake()
    {
        Text txt = this.GetComponent<Text>();
        if (txt != null)
        {
            string text = localize.Get(this.type);
            text = (this.Caps) ? text.ToUpper() : text;
            txt.text = text + ((AppendNewLine)? "\n":string.Empty) + AppendText;
        }
    }
}
