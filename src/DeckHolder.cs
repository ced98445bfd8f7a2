/*
 * A deck holder whose cover sprite is fully opaque when enabled and at half alpha when disabled.
 */
using UnityEngine;

using valvador.util;

public class DeckHolder : CardHolder
{
    public GameObject Cover;
    public SpriteRenderer CoverSr;

    #region FUNCTIONS

    protected override void OnStart()
    {
        base.OnStart();
    }

    /// <summary>
    /// Only the cover's alpha changes; its colour channels and the held cards stay as they are.
    /// </summary>
    public void SetEnable(bool value)
    {
        if(value)
        {
            CoverSr.color = NColor.SetAlpha(CoverSr.color, 1.0f);
        }
        else
        {
            CoverSr.color = NColor.SetAlpha(CoverSr.color, 0.5f);
        }
    }

    #endregion
}
