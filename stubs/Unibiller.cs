// Stand-in for the billing plug-in: nothing is bought here, so every balance is 0 unless a test
// sets one.
using System.Collections.Generic;

public static class Unibiller
{
    public static readonly Dictionary<string, decimal> balances = new Dictionary<string, decimal>();
    public static decimal GetCurrencyBalance(string currencyId) => balances.GetValueOrDefault(currencyId);
}
