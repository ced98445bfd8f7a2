using System.Collections.Generic;
using UnityEngine;
using valvador.core;

namespace valvador.ui.controls.carousel
{
    /// <summary>
    /// A list of items built from data under ItemContainer. SetData then Init rebuilds the items, so
    /// showing again never doubles them.
    /// </summary>
    public class NCarousel : NBehaviour
    {
        public NCarouselItem ItemPrefab;
        public GameObject ItemContainer;

        protected List<NCarouselItem> _itemList = new List<NCarouselItem>();
        protected NCarouselItem _selectedItem;

        public List<NCarouselItem> ItemList { get { return _itemList; } }
        public NCarouselItem SelectedItem { get { return _selectedItem; } }

        public void SetData(object data)
        {
            OnSetData(data);
        }

        public void Init()
        {
            OnInit();
        }

        protected virtual void OnSetData(object data)
        {
        }

        protected virtual void OnInit()
        {
        }

        public void Clear()
        {
            foreach (NCarouselItem item in _itemList)
            {
                RemoveItem(item);
                // Inactive at once, so the old items leave the screen before the end-of-frame destroy.
                item.gameObject.SetActive(false);
                Destroy(item.gameObject);
            }

            _itemList.Clear();
            _selectedItem = null;
        }

        protected void CreateItemList<TList, TItem>(TList list) where TList : IEnumerable<TItem>
        {
            Clear();

            foreach (TItem data in list)
            {
                AddItem(data);
            }
        }

        protected virtual void AddItem<D>(D data)
        {
        }

        protected virtual void RemoveItem<T>(T item) where T : NCarouselItem
        {
        }
    }
}
