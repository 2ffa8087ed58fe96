// Stands in for Unibill's VirtualCurrency: a currency and how much of it each item id grants.
using System.Collections.Generic;

public class VirtualCurrency
{
	public string currencyId;
	public Dictionary<string, decimal> mappings = new Dictionary<string, decimal>();
}
