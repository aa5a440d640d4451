// Stand-in for the Android plug-in's in-app billing. It answers unpaid: the store connects and the
// product list loads (no prices, only what was bought in this run), but a purchase fails, unless a
// test called ApproveNextPurchase for the next one. Each answer comes in the next frame, as the
// store's does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class GoogleProductTemplate
{
	public string Title, PriceCurrencyCode, OriginalJson;
	public float Price;
	public long PriceAmountMicros;
}

public class BillingResult
{
	public const int OK = 0, ERROR = 6;
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;

	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
	{
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}

	public bool isSuccess { get { return response == OK; } }
}

public class AndroidInventory
{
	public List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();

	/// <summary>No prices are known here.</summary>
	public GoogleProductTemplate GetProductDetails(string SKU) { return null; }

	public bool IsProductPurchased(string SKU) { return Purchases.Exists(p => p.SKU == SKU); }
}

public class AndroidInAppPurchaseManager
{
	static AndroidInAppPurchaseManager _instance;
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;

	AndroidInventory inventory = new AndroidInventory();
	bool approveNext;

	public static AndroidInAppPurchaseManager Instance
	{
		get { return _instance ?? (_instance = new AndroidInAppPurchaseManager()); }
	}

	public AndroidInventory Inventory { get { return inventory; } }

	public void LoadStore() { Raise(() => ActionBillingSetupFinished, new BillingResult(BillingResult.OK, "Setup successful.")); }

	public void RetrieveProducDetails() { Raise(() => ActionRetrieveProducsFinished, new BillingResult(BillingResult.OK, "Inventory refresh done.")); }

	/// <summary>Fails unpaid, unless ApproveNextPurchase was called: then the SKU is bought.</summary>
	public void Purchase(string SKU)
	{
		Debug.Log("AndroidInAppPurchaseManager.Purchase " + SKU);
		GooglePurchaseTemplate purchase = new GooglePurchaseTemplate { SKU = SKU };
		if (!approveNext)
		{
			Raise(() => ActionProductPurchased, new BillingResult(BillingResult.ERROR, "unpaid: the billing stand-in takes no payment", purchase));
			return;
		}
		approveNext = false;
		inventory.Purchases.Add(purchase);
		Raise(() => ActionProductPurchased, new BillingResult(BillingResult.OK, "Purchase successful.", purchase));
	}

	public void Consume(string SKU)
	{
		inventory.Purchases.RemoveAll(p => p.SKU == SKU);
		Raise(() => ActionProductConsumed, new BillingResult(BillingResult.OK, "Consume successful.", new GooglePurchaseTemplate { SKU = SKU }));
	}

	/// <summary>For tests only: the next single Purchase goes through as if paid.</summary>
	public void ApproveNextPurchase() { approveNext = true; }

	/// <summary>The listeners are read when the answer comes, not when it was asked for.</summary>
	static void Raise(Func<Action<BillingResult>> listeners, BillingResult result)
	{
		new GameObject("Billing answer").AddComponent<BillingAnswer>().answer = delegate { if (listeners() != null) listeners()(result); };
	}

	/// <summary>Gives the store's answer in its Start, the next frame, then goes.</summary>
	class BillingAnswer : MonoBehaviour
	{
		public Action answer;

		void Start()
		{
			answer();
			Destroy(gameObject);
		}
	}
}
