/*
 * Builds one ShopPopupCarouselItem per theme under ItemContainer and redraws every item's state on
 * Refresh. A clicked item is recorded as the selection and then passed on to
 * ShopPopup.OnSelectTheme. SetData must run before Init, because Init builds the items from the
 * stored list.
 */
using System.Collections.Generic;
using valvador.ui.controls.carousel;

public class ShopPopupCarousel : NCarousel
{
    public ShopPopup ShopPopup;

    List<ThemeData> _dataList;

    protected override void OnSetData(object data)
    {
        base.OnSetData(data);
        // Kept in the loaded order, which is by ascending price.
        _dataList = data as List<ThemeData>;
    }

    protected override void OnInit()
    {
        base.OnInit();
        CreateItemList<List<ThemeData>, ThemeData>(_dataList);
    }

    protected override void AddItem<D>(D data)
    {
        // ItemPrefab must be a ShopPopupCarouselItem, because otherwise the as cast gives null.
        var item = Instantiate(ItemPrefab) as ShopPopupCarouselItem;
        item.transform.SetParent(ItemContainer.transform, false);
        item.ItemSelectEvent += OnSelectItem;
        item.SetData(data as ThemeData);
        _itemList.Add(item);
    }

    protected override void RemoveItem<T>(T item)
    {
        // Takes off the handler that AddItem attached; Clear calls this before it destroys each
        // item.
        item.ItemSelectEvent -= OnSelectItem;
    }

    /// <summary>
    /// Shows each item's state again, after a selection.
    /// </summary>
    public void Refresh()
    {
        foreach (ShopPopupCarouselItem item in _itemList)
        {
            item.SetData(item.ThemeData);
        }
    }

    void OnSelectItem(NCarouselItem item)
    {
        _selectedItem = item;
        ShopPopup.OnSelectTheme((item as ShopPopupCarouselItem).ThemeData);
    }
}
