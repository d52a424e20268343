using System.Collections;

public class MoneyProp
{
    public int prop_id;
    /// <summary>
    /// How many props one bought counts for.
    /// </summary>
    public int ratio;
}

public class MoneyPropConfig
{
    public static MoneyPropConfig Instance = new MoneyPropConfig();

    /// <summary>
    /// Entries 1 to 4 are the pack props: firepower, fixbox, shield and speed.
    /// </summary>
    public ArrayList money_prop_list = new ArrayList
    {
        new MoneyProp { prop_id = 11, ratio = 1 },
        new MoneyProp { prop_id = 12, ratio = 1 },
        new MoneyProp { prop_id = 13, ratio = 1 },
        new MoneyProp { prop_id = 14, ratio = 1 },
        new MoneyProp { prop_id = 15, ratio = 1 },
    };

    public MoneyProp getMoneyPropByPropId(int prop_id)
    {
        foreach (MoneyProp moneyProp in money_prop_list)
        {
            if (moneyProp.prop_id == prop_id)
            {
                return moneyProp;
            }
        }
        return null;
    }
}
