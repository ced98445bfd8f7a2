using UnityEngine;
using valvador.ui.view;

/// <summary>
/// Marks the seat whose turn it is.
/// </summary>
public class StateView : NView
{
    public GameObject ImgPlay;

    public void SetState(BoardViewState state)
    {
        ImgPlay.SetActive(state == BoardViewState.Play);
    }
}
