/*
 * Static events for the outcome of a promo code exchange: one on success, one on failure.
 */
using UnityEngine;

/// <summary>
/// Promo code events.
/// </summary>
public class EventPromoCodes {
	public delegate void PromoCodeExchanged();
	public static event PromoCodeExchanged promoCodeExchanged;

	public delegate void PromoCodeFailedToExchange();
	public static event PromoCodeFailedToExchange promoCodeFailedToExchange;
}
