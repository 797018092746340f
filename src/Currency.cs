/*
 * Keeps a coin balance in PlayerPrefs under "Coins", reloading it before each read or change and
 * saving it after each change.
 */
using UnityEngine;

public class Currency  {
	
	private static int _Coins;

	public static int GetCoinAmount() {
		ManagePlayerPrefs();
		return _Coins;
	}

	public static void UpdateCoins(int coins, bool deductCoins)
	{
		ManagePlayerPrefs();
		if(deductCoins == false)
		{
			_Coins = _Coins + coins;
		}
		else
		{
			_Coins = _Coins - coins;
			
			// Deductions stop at zero, so 5 coins minus 8 stores 0 rather than -3.
			if(_Coins <= 0)
			{
				_Coins = 0;
			}
		}
		
		ManagePlayerPrefs(false);
	}
	
	// This function retrieves and sets coins to/from PlayerPrefs
	private static void ManagePlayerPrefs(bool getCoins = true) 
	{
		if(getCoins)
		{
			_Coins = PlayerPrefs.GetInt("Coins", 0);	
		}
		else
		{
			PlayerPrefs.SetInt("Coins", _Coins);
		}
	}
}
