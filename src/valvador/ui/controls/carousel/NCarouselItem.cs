using valvador.core;

namespace valvador.ui.controls.carousel
{
    public delegate void NCarouselItemEvent(NCarouselItem item);

    /// <summary>
    /// One item of a carousel; it reports its selection through ItemSelectEvent.
    /// </summary>
    public class NCarouselItem : NBehaviour
    {
        public event NCarouselItemEvent ItemSelectEvent;

        protected void OnItemSelect(NCarouselItem item)
        {
            if (ItemSelectEvent != null)
            {
                ItemSelectEvent(item);
            }
        }
    }
}
