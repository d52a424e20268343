using System.Collections;

/// <summary>
/// One product of the MM store: its money gold id, the gold it grants and its paycode.
/// </summary>
public class MoneyGold
{
    public int id;
    public int gold;
    public string paycode;
}

public class MoneyGoldConfig
{
    public static MoneyGoldConfig Instance = new MoneyGoldConfig();

    /// <summary>
    /// Id 1 unlocks level 2, 2 to 7 are gold, 10 is a revive and 11 to 15 are the props.
    /// </summary>
    public ArrayList money_gold_list = new ArrayList
    {
        new MoneyGold { id = 1, gold = 0, paycode = "001" },
        new MoneyGold { id = 2, gold = 20000, paycode = "002" },
        new MoneyGold { id = 3, gold = 60000, paycode = "003" },
        new MoneyGold { id = 4, gold = 150000, paycode = "004" },
        new MoneyGold { id = 5, gold = 500000, paycode = "005" },
        new MoneyGold { id = 6, gold = 800000, paycode = "006" },
        new MoneyGold { id = 7, gold = 2000000, paycode = "007" },
        new MoneyGold { id = 10, gold = 0, paycode = "010" },
        new MoneyGold { id = 11, gold = 0, paycode = "011" },
        new MoneyGold { id = 12, gold = 0, paycode = "012" },
        new MoneyGold { id = 13, gold = 0, paycode = "013" },
        new MoneyGold { id = 14, gold = 0, paycode = "014" },
        new MoneyGold { id = 15, gold = 0, paycode = "015" },
    };

    public MoneyGold getMoneyGoldByProductId(string productId)
    {
        foreach (MoneyGold moneyGold in money_gold_list)
        {
            if (moneyGold.paycode == productId)
            {
                return moneyGold;
            }
        }
        return null;
    }
}
