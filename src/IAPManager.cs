using System.Globalization;
using UnityEngine;

/// <summary>
/// The shop's catalogue: gold packs and the real-money prices shown for them.
/// </summary>
public class IAPManager : MonoBehaviour
{
	private const string _format = "$0.00";

	public int SmallGold = 1000;
	public int MediumGold = 5000;
	public int BigGold = 15000;

	public float SmallRealMoney = 0.99f;
	public float MediumRealMoney = 2.99f;
	public float BigRealMoney = 4.99f;
	public float GoldRealMoney = 1.99f;

	public static string Format(float price)
	{
		return price.ToString(_format, CultureInfo.InvariantCulture);
	}
}
