using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// One customer: walks to its seat, waits for its order with a patience that drains in scaled
/// time (held while SharedPreferences.isPatienceFreezed is "true"), takes its items from the
/// serving plate and pays, or leaves unpaid when the patience runs out.
/// </summary>
public class CustomerController : MonoBehaviour
{
	public int mySeat;
	public Vector3 destination;
	public int customerID;
	// Seconds a customer waits at the seat; walking speed in world units a second.
	const float patience = 40f;
	const float walkSpeed = 10f;

	// Item ids as GameData.pricePerItem prices them: M main dish 0, A appetizer 1, D drink 7,
	// S side order 8.
	List<int> order = new List<int>();
	List<int> wanted = new List<int>();
	float patienceLeft;
	bool seated;
	bool gone;
	Text orderText;

	/// <summary>
	/// Reads this customer's row of the level's order table: parts split on ',' and trimmed,
	/// each a count then a letter, so "1D,1D,1A" asks for two drinks and one appetizer.
	/// </summary>
	void SetCustomerOrder()
	{
		order.Clear();
		foreach (string part in GameData.customersOrder[LevelsController.selectedLevel][customerID].Split(','))
		{
			string p = part.Trim();
			int id = "MADS".IndexOf(p[p.Length - 1]);
			for (int i = int.Parse(p.Substring(0, p.Length - 1)); i > 0; i--)
			{
				order.Add(new int[] { 0, 1, 7, 8 }[id]);
			}
		}
		wanted = new List<int>(order);
		patienceLeft = patience;
		orderText = GetComponentInChildren<Text>();
		ShowOrder();
	}

	void Update()
	{
		if (gone)
		{
			return;
		}
		if (!seated)
		{
			float distance = Vector3.Distance(destination, transform.position);
			seated = distance <= walkSpeed * Time.deltaTime;
			transform.position = seated ? destination : transform.position + (destination - transform.position) * (walkSpeed * Time.deltaTime / distance);
			return;
		}
		if (PlayerPrefs.GetString(SharedPreferences.isPatienceFreezed) != "true")
		{
			patienceLeft -= Time.deltaTime;
		}
		TakeItemsFromPlate();
		if (wanted.Count == 0)
		{
			Served();
		}
		else if (patienceLeft <= 0)
		{
			PlayerPrefs.SetInt(SharedPreferences.totalLossCustomer, PlayerPrefs.GetInt(SharedPreferences.totalLossCustomer) + 1);
			PlayerPrefs.SetInt(SharedPreferences.NoOfRemainingCustomers, PlayerPrefs.GetInt(SharedPreferences.NoOfRemainingCustomers) - 1);
			PlayerPrefs.SetString(SharedPreferences.isCoinsCollected[mySeat], "true");
			leave();
		}
		ShowOrder();
	}

	/// <summary>
	/// Takes every plate item this customer still wants; other items stay on the plate.
	/// </summary>
	void TakeItemsFromPlate()
	{
		GameObject plate = GameObject.FindGameObjectWithTag("serverPlate");
		for (int i = 0; i < MainGameController.deliveryQueueItemsContent.Count; i++)
		{
			int id = MainGameController.deliveryQueueItemsContent[i];
			if (!wanted.Remove(id))
			{
				continue;
			}
			MainGameController.deliveryQueueItemsContent.RemoveAt(i--);
			MainGameController.deliveryQueueItems--;
			foreach (Transform child in plate.transform)
			{
				ProductMover item = child.GetComponent<ProductMover>();
				if (item != null && item.factoryID == id && item.gameObject.activeSelf)
				{
					item.gameObject.SetActive(false);
					Destroy(item.gameObject);
					break;
				}
			}
		}
	}

	void Served()
	{
		int price = 0;
		int dishes = 0;
		foreach (int id in order)
		{
			price += (int)GameData.pricePerItem[id];
			dishes += id == 7 ? 0 : 1;
		}
		// The tip grows with the patience left: up to 5 for a customer served at once.
		int tip = Mathf.CeilToInt(5f * patienceLeft / patience);
		MainGameController.moneyMade += price;
		MainGameController.tipEarned += tip;
		MainGameController.totalMoneyMade += price + tip;
		PlayerPrefs.SetInt(SharedPreferences.totalCustomersServed, PlayerPrefs.GetInt(SharedPreferences.totalCustomersServed) + 1);
		PlayerPrefs.SetInt(SharedPreferences.totalDishesSold, PlayerPrefs.GetInt(SharedPreferences.totalDishesSold) + dishes);
		PlayerPrefs.SetInt(SharedPreferences.totalDrinksSold, PlayerPrefs.GetInt(SharedPreferences.totalDrinksSold) + order.Count - dishes);
		PlayerPrefs.SetInt(SharedPreferences.NoOfRemainingCustomers, PlayerPrefs.GetInt(SharedPreferences.NoOfRemainingCustomers) - 1);
		PlayerPrefs.SetString(SharedPreferences.isCustomerLeaving[mySeat], "true");
		leave();
	}

	void ShowOrder()
	{
		string text = "";
		foreach (int id in wanted)
		{
			text += "MA     DS"[id] + " ";
		}
		orderText.text = text + Mathf.CeilToInt(patienceLeft) + "s";
	}

	/// <summary>
	/// Frees the seat and goes at once.
	/// </summary>
	public void leave()
	{
		if (gone)
		{
			return;
		}
		gone = true;
		GameObject.FindGameObjectWithTag("GameController").GetComponent<MainGameController>().availableSeatForCustomers[mySeat] = true;
		Destroy(gameObject);
	}
}
