using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A row of the buy coins window: coins and price of one SKU. A tap disables every row until the
/// purchase answers (IAPController_OLD calls enableAllItems).
/// </summary>
public class BuyCoinsItem : MonoBehaviour {
	public UILabel coinsLabel;
	public UILabel priceLabel;

	private string _sku;

	private static List<BuyCoinsItem> _items = new List<BuyCoinsItem>();

	void OnDestroy() {
		_items.Remove(this);
	}

	public void set(string sku) {
		_sku = sku;
		coinsLabel.text = IAPController_OLD.Instance.getCoinsForSKU(sku).ToString();
		priceLabel.text = IAPController_OLD.Instance.getPrice(sku);
		if(!_items.Contains(this)) {
			_items.Add(this);
		}
	}

	public void onBuyClick() {
		setAllItemsEnabled(false);
		IAPController_OLD.Instance.buyCoins(_sku);
	}

	public static void enableAllItems() {
		setAllItemsEnabled(true);
	}

	private static void setAllItemsEnabled(bool enabled) {
		foreach(BuyCoinsItem item in _items) {
			if(item != null) {
				item.GetComponent<UIButton>().isEnabled = enabled;
			}
		}
	}
}
