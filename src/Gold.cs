/*
 * Keeps the player's gold in memory and raises AmountChanged with the new total after each Add and
 * each successful Remove. Format writes amounts with comma thousands separators whatever the
 * device locale.
 */
using System;
using System.Globalization;
using UnityEngine;

public class Gold : MonoBehaviour
{
    private const string _format = "#,0";

    public Action<int> AmountChanged;

    private int _gold = 0;

    public int Amount
    {
        get
        {
            return _gold;
        }
    }

    public void Add(int amount)
    {
        _gold += amount;

        if (AmountChanged != null)
        {
            AmountChanged(_gold);
        }
    }

    public bool Remove(int amount)
    {
        // Refuses any amount above the balance and leaves both the gold and the listeners
        // untouched. For example, removing 50 from 40 returns false.
        if (amount > _gold)
        {
            return false;
        }

        _gold -= amount;

        if (AmountChanged != null)
        {
            AmountChanged(_gold);
        }

        return true;
    }

    public static string Format(int gold)
    {
        // Invariant culture with "#,0" turns 1234567 into "1,234,567" and 0 into "0".
        return gold.ToString(_format, CultureInfo.InvariantCulture);
    }
}
