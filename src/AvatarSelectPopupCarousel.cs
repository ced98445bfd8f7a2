/*
 * Builds the carousel of avatar tiles for the avatar picker. SetData stores the list, OnInit hands
 * it to the base CreateItemList, and AddItem builds one item from ItemPrefab. Each item's select
 * event is wired to OnSelectItem, which records the selection and keeps at most one item marked.
 */
using valvador.assets;
using valvador.ui.controls.carousel;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AvatarSelectPopupCarousel : NCarousel
{
	private List<AvatarData> _dataList;

	public AvatarSelectPopupCarousel() : base()
	{
	}

	protected override void OnSetData(object data)
	{
		base.OnSetData(data);

		_dataList = data as List<AvatarData>;
	}

	protected override void OnInit()
	{
		base.OnInit();

		CreateItemList<List<AvatarData>, AvatarData>(_dataList);
	}

	protected override void AddItem<D>(D data)
	{
		AvatarSelectPopupCarouselItem avatarSelectPopupCarouselItem = Instantiate(ItemPrefab) as AvatarSelectPopupCarouselItem;
		// Passing false keeps the prefab's local layout instead of preserving its world position
		// under the container.
		avatarSelectPopupCarouselItem.transform.SetParent(ItemContainer.transform, false);
		// Clicks on any item come back through this subscription, and RemoveItem undoes it.
		avatarSelectPopupCarouselItem.ItemSelectEvent += OnSelectItem;
		avatarSelectPopupCarouselItem.SetData(data as AvatarData);
		_itemList.Add(avatarSelectPopupCarouselItem);
	}

	protected override void RemoveItem<T>(T item)
	{
		item.ItemSelectEvent -= OnSelectItem;
	}

	/// <summary>
	/// This is a linear match on Id. The first item with that Id wins, and null is returned when
	/// none matches.
	/// </summary>
	public AvatarSelectPopupCarouselItem GetItem(AvatarData data)
	{
		foreach (AvatarSelectPopupCarouselItem avatarSelectPopupCarouselItem in ItemList)
		{
			if (avatarSelectPopupCarouselItem.AvatarData.Id == data.Id)
			{
				return avatarSelectPopupCarouselItem;
			}
		}

		return null;
	}

	/// <summary>
	/// Every item is unmarked before the chosen one, if any, is marked, so at most one item shows
	/// as selected.
	/// </summary>
	public void OnSelectItem(NCarouselItem item)
	{
		_selectedItem = item;
		foreach (AvatarSelectPopupCarouselItem avatarSelectPopupCarouselItem in _itemList)
		{
			avatarSelectPopupCarouselItem.SetSelected(false);
		}
		if (_selectedItem != null)
		{
			(_selectedItem as AvatarSelectPopupCarouselItem).SetSelected(true);
		}
	}
}
