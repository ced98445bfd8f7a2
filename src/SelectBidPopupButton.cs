/*
 * A bid button that reads its Button component on awake. It can be disabled, which stops clicks
 * and shows an overlay image.
 */
using UnityEngine.UI;
using valvador.core;

public class SelectBidPopupButton : NBehaviour
{
    Button _btn;
    public Image ImgDisable;
    public Bid Bid;
    bool _disable;
    public Button Btn { get { return _btn; } }
    public bool Disable { get { return _disable; } }

    protected override void OnAwake()
    {
        _btn = gameObject.GetComponent<Button>();
    }

    public void SetDisable(bool value)
    {
        // Without an overlay image the call is ignored, so Disable stays false and the button
        // stays clickable.
        if (ImgDisable == null)
        {
            return;
        }

        _disable = value;
        Btn.enabled = !_disable;
        ImgDisable.gameObject.SetActive(_disable);
    }
}
