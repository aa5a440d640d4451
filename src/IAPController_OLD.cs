/*
 * Runs in-app purchases through AndroidInAppPurchaseManager and applies what the player bought to
 * PlayerData. Enabling the component subscribes four billing events and loads the store. A
 * successful billing setup requests product details, and a successful retrieval marks the store
 * ready and restores an unlock-all purchase that the save data lacks. Purchases and price lookups
 * are refused until that ready flag is set. The unlock-all product is applied as soon as it is
 * bought, while a coin pack is consumed first and its coins are credited only when the consume
 * event arrives.
 */
using UnityEngine;

public class IAPController_OLD : MonoBehaviour {
	/// <summary>
	/// These public SKUs can be set in the Inspector; getCoinsForSKU, OnProductPurchased and the
	/// restore check all compare against the fields, so changing one changes which store product
	/// each branch reacts to.
	/// </summary>
	public string unlockAllSKU = "com.quadabex.furiousdrivingunlockall";
	public string coins2500SKU = "com.quadabex.furiousdriving.coins2500";
	public string coins10000SKU = "com.quadabex.furiousdriving.coins10000";
	public string coins25000SKU = "com.quadabex.furiousdriving.coins25000";
	public string coins50000SKU = "com.quadabex.furiousdriving.coins50000";
	public string coins100000SKU = "com.quadabex.furiousdriving.coins100000";
	public string coins500000SKU = "com.quadabex.furiousdriving.coins500000";

	private static IAPController_OLD _instance;
	/// <summary>
	/// Stays false until OnRetriveProductsFinised succeeds, and gates both purchase methods and
	/// getPrice.
	/// </summary>
	private bool _iapReady = false;

	void Awake() {
		// The last instance to run Awake becomes the one Instance returns.
		_instance = this;
	}

	void OnEnable() {
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinised;

		// The handlers are attached before LoadStore, so the events it leads to find them already
		// in place.
		AndroidInAppPurchaseManager.Instance.LoadStore();
	}

	void OnDisable() {
		AndroidInAppPurchaseManager.ActionProductPurchased -= OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed -= OnProductConsumed;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;
	}

	public static IAPController_OLD Instance {
		get {
			// Only logs when the instance is missing; callers still receive null.
			if (_instance == null) {
				Debug.LogError("ERROR: No se puede llamar a la instancia de IAPController_OLD hasta que no se haya hecho el Awake del gameobject que contiene el script de IAPController_OLD. Una causa probable es que se esté llamando a IAPController_OLD desde un método Awake.");
			}
			return _instance;
		}
	}

	public void onUnlockAllButtonClick() {
		Debug.Log("onUnlockAllButtonClick");

		// Realizamos la compra
		if(_iapReady) {
			AndroidInAppPurchaseManager.Instance.Purchase(unlockAllSKU);
		} else {
			Debug.Log("IAP not ready");
		}
	}

	public void buyCoins(string SKU) {
		if(_iapReady) {
			AndroidInAppPurchaseManager.Instance.Purchase(SKU);
		} else {
			Debug.Log("IAP not ready");
		}
	}

	public string getPrice(string SKU) {
		if(_iapReady) {
			GoogleProductTemplate template = AndroidInAppPurchaseManager.Instance.Inventory.GetProductDetails(SKU);
			if(template != null) {
				Debug.Log("Item SKU: " + SKU + ", title: " + template.Title + ", price: " + template.Price + ", currency: " + template.PriceCurrencyCode + ", micros: " + template.PriceAmountMicros + ", json: " + template.OriginalJson);
			}

			// An empty string means no price: the store is not ready, the SKU is unknown, or the
			// price or micros value is not positive.
			if(template != null && template.PriceAmountMicros > 0 && template.Price > 0) {
				return template.Price.ToString();
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Unknown SKUs, including unlockAllSKU, map to 0, which OnProductPurchased reads as not a coin
	/// pack.
	/// </summary>
	public int getCoinsForSKU(string SKU) {
		if(SKU == coins2500SKU) {
			return 2500;
		} else if(SKU == coins10000SKU) {
			return 10000;
		} else if(SKU == coins25000SKU) {
			return 25000;
		} else if(SKU == coins50000SKU) {
			return 50000;
		} else if(SKU == coins100000SKU) {
			return 100000;
		} else if(SKU == coins500000SKU) {
			return 500000;
		}
		
		return 0;
	}

	/// <summary>
	/// Sets the flag that the restore check reads, unlocks every car and track index below the
	/// BagConstants limits, and recalculates points. It then refreshes only the list, popup and
	/// offer-button singletons that exist in the loaded scene.
	/// </summary>
	private void unlockAll() {
		Debug.Log("DESBLOQUEANDO TODOS LOS COCHES Y CIRCUITOS");

		// Guardamos el dato en PlayerData
		PlayerData.Instance.unlockAllPurchased = true;
		
		// Desbloqueamos todos los cochs del PlayerData
		for(int i=0; i<BagConstants.MAX_NUMBER_PLAYERCARS; i++) {
			PlayerData.Instance.setCarUnlocked(i);
		}
		
		// Desbloqueamos todos los circuitos del PlayerData
		for(int i=0; i<BagConstants.MAX_NUMBER_TRACKS; i++) {
			PlayerData.Instance.setTrackUnlocked(i);
		}
		
		// Recalculamos los puntos totales
		PlayerData.Instance.recalculateTotalPoints();
		
		// Recargamos el listado de coches
		if(CarListController.Instance != null) {
			CarListController.Instance.reloadCars();
		}
		
		// Recargamos el listado de circuitos
		if(CircuitListController.Instance != null) {
			CircuitListController.Instance.reloadCircuits();
		}
		
		// Escondemos el unlock popup
		if(UnlockPopupController.Instance != null) {
			UnlockPopupController.Instance.hide();
		}
		
		// Escondemos el botón de oferta especial
		if(GUIController.Instance != null) {
			GUIController.Instance.SpecialOfferButton.gameObject.SetActive(false);
		}
	}

	void OnBillingConnected(BillingResult result) {
		Debug.Log("OnBillingConnected");
		// Unsubscribing inside the handler makes it run once per OnEnable subscription.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		
		if(result.isSuccess) {
			// Details are requested only after a successful setup; their result arrives in
			// OnRetriveProductsFinised.
			AndroidInAppPurchaseManager.Instance.RetrieveProducDetails();
			Debug.Log("CONECTADO AL SISTEMA DE BILLING");
		} else {
			Debug.Log("NO SE HA PODIDO CONECTAR AL SISTEMA DE BILLING");
		}

		Debug.Log("Connection Response: " + result.response.ToString() + " " + result.message);
	}

	void OnRetriveProductsFinised(BillingResult result) {
		Debug.Log("OnRetriveProductsFinised");
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;

		if(result.isSuccess) {
			// A failed retrieval leaves purchases blocked until the component is enabled again and
			// reloads the store.
			_iapReady = true;

			Debug.Log("LISTADO DE PRODUCTOS RECUPERADO. CONTIENE " + AndroidInAppPurchaseManager.Instance.Inventory.Purchases.Count + " ELEMENTOS");

			// Restores an owned unlock-all only when PlayerData has not recorded it, so unlockAll
			// is not repeated once the flag is saved.
			if(AndroidInAppPurchaseManager.Instance.Inventory.IsProductPurchased(unlockAllSKU) && !PlayerData.Instance.unlockAllPurchased) {
				Debug.Log("RESTAURANDO PRODUCTO YA COMPRADO ANTERIORMENTE: " + unlockAllSKU);
				unlockAll();
			}
		} else {
			Debug.Log("NO SE HA PODIDO RECUPERAR EL LISTADO DE PRODUCTOS");
		}

		Debug.Log("Connection Response: " + result.response.ToString() + " " + result.message);
	}

	/// <summary>
	/// Handles every purchase result, and whatever the outcome, it ends by re-enabling all
	/// BuyCoinsItem entries.
	/// </summary>
	void OnProductPurchased(BillingResult result) {
		Debug.Log("OnProductPurchased");

		if(result.isSuccess) {
			Debug.Log("COMPRA REALIZADA CORRECTAMENTE: " + result.purchase.SKU);
			
			// Unlock-all is applied at once. A coin pack is only consumed here and credited later
			// in OnProductConsumed; for example, coins10000SKU adds 10000 coins there.
			if(result.purchase.SKU == unlockAllSKU) {
				// Compra de todos los coches y circuitos
				unlockAll();
			} else if(getCoinsForSKU(result.purchase.SKU) > 0) {
				// Compra de coins
				Debug.Log("PURCHASING (CONSUMABLE) SKU: " + result.purchase.SKU + ", Coins: " + getCoinsForSKU(result.purchase.SKU));
				
				// Consumimos el item comprado
				AndroidInAppPurchaseManager.Instance.Consume(result.purchase.SKU);
			} else {
				Debug.Log("WARNING!!!! UNKNOWN PRODUCT SKU: " + result.purchase.SKU);
			}
		} else {
			Debug.Log("COMPRA FALLIDA" + result.response.ToString() + " " + result.message);
		}

		Debug.Log("Purchased Response: " + result.response.ToString() + " " + result.message);

		// Reactivamos todos los items de compra de coins
		BuyCoinsItem.enableAllItems();
	}

	/// <summary>
	/// Credits coins by SKU when a consume event arrives; an SKU that getCoinsForSKU does not know
	/// adds 0.
	/// </summary>
	void OnProductConsumed(BillingResult result) {
		Debug.Log("OnProductConsumed: " + result.purchase.SKU);

		Debug.Log("PURCHASE (CONSUMED) SUCCESSFUL, SKU: " + result.purchase.SKU + ", Coins: " + getCoinsForSKU(result.purchase.SKU));
		
		// Apuntamos los coins que nos ha dado esta compra
		PlayerData.Instance.coins += getCoinsForSKU(result.purchase.SKU);
	}
}
