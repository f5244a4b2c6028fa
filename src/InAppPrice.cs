/*
 * Per-product map from country code to raw price string; GetPrice throws for an unknown code and
 * AddPrice throws for a duplicate one.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppPrice 
{
	private Dictionary<string, string> _inAppPrice = new Dictionary<string, string>();

	public InAppPrice() {}

	public string GetPrice(string countryCode) {
		return _inAppPrice[countryCode];
	}

	public bool IsContains(string countryCode) {
		return _inAppPrice.ContainsKey(countryCode);	
	}

	public void AddPrice(string countryCode, string price) {
		_inAppPrice.Add(countryCode, price);
	}
}
