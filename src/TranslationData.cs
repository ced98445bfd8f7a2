/*
 * A Keyword paired with a list of TranslationTextData entries.
 */
using System.Collections.Generic;

public class TranslationData
{
    public string Keyword;
    public List<TranslationTextData> TextDataList;
}
