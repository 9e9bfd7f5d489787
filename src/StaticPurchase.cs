/// <summary>
/// Store product ids and their currency amounts, matched by index: entry i of an id array pays out
/// entry i of the amount array with the same prefix. Bundles pay both a soft and a hard amount at
/// that index. Each array holds three entries, so pack ids 0 to 2 are valid.
/// </summary>
public static class StaticPurchase
{
    public static string[] ID_SOFT_CURRENCY_PACK = {
        "com.syverix.yachtracing.currencysoft0",
        "com.syverix.yachtracing.currencysoft1",
        "com.syverix.yachtracing.currencysoft2"
    };

    public static int[] AMOUNT_SOFT_CURRENCY_PACK = {
        100000, 300000, 1500000
    };
    
    public static string[] ID_HARD_CURRENCY_PACK = {
        "com.syverix.yachtracing.currencyhard0",
        "com.syverix.yachtracing.currencyhard1",
        "com.syverix.yachtracing.currencyhard2"
    };
    
    public static int[] AMOUNT_HARD_CURRENCY_PACK = {
        100, 250, 1200
    };
    
    public static string[] ID_CURRENCY_BUNDLE_PACK = {
        "com.syverix.yachtracing.currencybundle0",
        "com.syverix.yachtracing.currencybundle1",
        "com.syverix.yachtracing.currencybundle2"
    };
    
    public static int[] AMOUNT_BUNDLE_SOFT_CURRENCY_PACK = {
        70000, 240000, 1000000
    };
    
    public static int[] AMOUNT_BUNDLE_HARD_CURRENCY_PACK = {
        70, 220, 900
    };
}
