/*
 * One translated text and the integer id of its language.
 */
using UnityEngine;

public class TranslationTextData
{
    public int LanguageId;
    public string Text;
}
