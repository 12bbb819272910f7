/*
 * Builds a horizontal scrolling row of ship slots from every enabled ship library and tracks which
 * slot sits at the center. BuildData runs once, from Start or the first Select. Select scrolls to
 * a ship by id. Each frame, Update maps the scroll position to a slot index, and when that slot
 * changes it fires onShipUnselect for the old slot and onShipSelect for the new one. OnEnable only
 * re-tints slots that already exist.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIShopList : MonoBehaviour {
	public event Action<ShipData> onShipUnselect;
	public event Action<ShipData> onShipSelect;
	
	public UIScrollView scrollView;
	public UIShipSlotItem current { get; private set; }
	
	List<UIShipSlotItem> items;
	
	public UIShipSlotItem itemPrefab;
	public UIGrid itemGrid;
	
	public UICenterOnChild centerController;

	void OnEnable()
	{
		Refresh();
	}
	
	void BuildData()
	{
		// Slots are created only once; later calls keep the existing list.
		if (items != null) return;
		
		items = new List<UIShipSlotItem>();
		foreach (ShipLibrary lib in GameController.settings.ships)
		{
			if (!lib.enabled) continue;
			
			foreach (ShipData shipData in lib.ships)
			{
				UIShipSlotItem item = NGUITools.AddChild(itemGrid.gameObject,itemPrefab.gameObject).GetComponent<UIShipSlotItem>();
				item.SetData(shipData);
				item.transform.SetParent(itemGrid.transform);
				items.Add(item);
			}
		}
		
		itemGrid.Reposition();
	}
	
	public void Select (ShipData ship, bool snap = false) {
		if (items == null)
		{
			BuildData();
		}
		
		foreach (UIShipSlotItem item in items)
		{
			if (item.data.id == ship.id)
			{
				Debug.Log("Selecting active ship " + ship.id);
				MoveTo(item, snap);
				return;
			}
		}
	}

	void Awake () {

	}
	
	void MoveTo(UIShipSlotItem item, bool immediate)
	{
		if (immediate)
		{
			// A snap moves the scroll view by the difference between the slot's position and the
			// current one, skipping the centering animation.
			Vector3 to = IndexToPosition(items.IndexOf(item));
			scrollView.MoveRelative(to - transform.localPosition);
		}
		else
		{
			centerController.CenterOn(item.transform);
		}
	}
	
	void Start()
	{
		BuildData();
	
	}
	
	int PositionToIndex(Vector3 position)
	{
		// Rounds to the nearest cell: with cellWidth 200, x = -250 gives (250 + 100) / 200 = 1.75,
		// floored to index 1; content moves left as later slots come into view.
		return Mathf.FloorToInt((-position.x + itemGrid.cellWidth / 2f) / itemGrid.cellWidth);
	}
	
	Vector3 IndexToPosition(int index)
	{
		float x = -index*itemGrid.cellWidth;
		return new Vector3(x,0f,0f);
	}

	void Refresh()
	{
		if (items == null) return;
		
		foreach (UIShipSlotItem item in items)
		{
			item.Refresh();
		}
	}

	void Update()
	{
		// When the index is outside the list, as when overscrolling past either end, the current
		// selection stays unchanged.
		int index = PositionToIndex(transform.localPosition);
		if (index >= 0 && index < items.Count)
		{
			UIShipSlotItem selectedItem = items[index];
			if (current == null || selectedItem.data.id != current.data.id)
			{
				if (current != null)
				{	
					if (onShipUnselect != null) onShipUnselect(current.data);
					current.Deselect();
				}
				
				current = selectedItem;
				current.Select();
				if (onShipSelect != null) onShipSelect(current.data);
			}
		}
	}
}
