using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The kitchen. On the scene's tappable objects (factoryID 1 main part 1, 2 appetizer part 1,
/// 3 main part 2, 4 appetizer part 2: IngredientsHolder/Ingredient-01..04; 7 a glass in
/// DrinksHolder; 8 SideOrder/SideOrderDish) a tap takes one item. The parts made here carry this
/// script too (factoryID 0) on a KitchenWare slot: 1_x main and 2_x appetizer assembly wares,
/// 3_x main and 4_x appetizer stoves or ovens. Cook restaurants (0, 2, 4) cook part 2 on a stove
/// and the cooked part is dragged onto part 1; Bake restaurants (1, 3) fill part 1 with part 2
/// and drag it into the oven. A finished dish is dragged onto the serving plate through its
/// ProductMover; a part left too long burns and goes to the trash bin.
/// </summary>
public class IngredientsController : MonoBehaviour
{
	public static bool itemIsInHand;
	public int factoryID;
	// Seconds a part cooks, then waits before it burns; seconds a used glass takes to refill.
	const float cookingTime = 3f;
	const float burningTime = 12f;
	const float glassRefillTime = 3f;

	int dish;
	string state = "";
	float timer;
	bool dragging;
	Vector3 homePosition;
	RaycastHit hitInfo;

	void Awake()
	{
		if (factoryID == 7)
		{
			SetState("full");
		}
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hitInfo) && hitInfo.transform == transform)
		{
			Pressed();
		}
		if (dragging)
		{
			Vector3 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			transform.position = new Vector3(pointer.x, pointer.y, -0.5f);
			if (!Input.GetMouseButton(0))
			{
				dragging = false;
				itemIsInHand = false;
				Dropped(pointer);
			}
		}
		else if (state == "dish" && GetComponent<ProductMover>().enabled && !Input.GetMouseButton(0))
		{
			itemIsInHand = false;
			// Let go within ProductMover's delivery radius of the plate, the dish is delivered now;
			// elsewhere it goes back to its place on its ware, where ProductMover would remove it.
			if (Vector3.Distance(GameObject.FindGameObjectWithTag("serverPlate").transform.position, transform.position) < 1f)
			{
				SendMessage("checkCorrectPlacement");
				enabled = false;
				Lesson("served", dish);
			}
			else
			{
				GetComponent<ProductMover>().enabled = false;
				transform.position = homePosition;
			}
		}
		if (factoryID >= 1 && factoryID <= 4)
		{
			GetComponent<Text>().text = Count().ToString();
		}
		else if (factoryID == 7 && state == "empty" && (timer -= Time.deltaTime) <= 0)
		{
			SetState("full");
			Lesson("glass", 0);
		}
		else if (factoryID == 0 && !dragging && IsOn("3_", "4_") && state != "burnt" && !(state == "dish" && GetComponent<ProductMover>().enabled))
		{
			timer += Time.deltaTime;
			if (state == "cooking" && timer >= cookingTime)
			{
				// Cooked on a stove the part waits to be dragged; baked in an oven it is the dish.
				if (Bake())
				{
					MakeDish();
					Lesson("baked", dish);
				}
				else
				{
					SetState("cooked");
					Lesson("cooked", dish);
				}
			}
			else if (timer >= cookingTime + burningTime && !LessonOn())
			{
				if (state == "dish")
				{
					Destroy(GetComponent<ProductMover>());
				}
				SetState("burnt");
			}
		}
	}

	void Pressed()
	{
		if (factoryID == 1 || factoryID == 2)
		{
			Transform ware = FreeWare((factoryID == 1 ? "1_" : "2_"), null);
			if (Count() > 0 && ware != null)
			{
				TakeOne();
				Part(ware, factoryID - 1, "part 1");
				Lesson("part1", factoryID - 1);
			}
		}
		else if (factoryID == 3 || factoryID == 4)
		{
			Transform ware = Bake() ? FreeWare((factoryID == 3 ? "1_" : "2_"), "part 1") : FreeWare((factoryID == 3 ? "3_" : "4_"), null);
			if (Count() > 0 && ware != null)
			{
				TakeOne();
				if (Bake())
				{
					ware.GetChild(0).GetComponent<IngredientsController>().SetState("filled");
				}
				else
				{
					Part(ware, factoryID - 3, "cooking");
				}
				Lesson("part2", factoryID - 3);
			}
		}
		else if (factoryID == 7 || factoryID == 8)
		{
			if ((factoryID == 8 || state == "full") && MainGameController.deliveryQueueItems < 4)
			{
				PutOnPlate(factoryID);
				if (factoryID == 7)
				{
					SetState("empty");
					timer = glassRefillTime;
					Lesson("drink", 0);
				}
			}
		}
		else if (state == "dish")
		{
			// The dish's ProductMover follows the pointer; on release Update delivers it or puts it back.
			if (!MainGameController.deliveryQueueIsFull && transform.parent.tag != "serverPlate")
			{
				GetComponent<ProductMover>().enabled = true;
				itemIsInHand = true;
				homePosition = transform.position;
			}
		}
		else if (state == "cooked" || state == "filled" || state == "burnt")
		{
			dragging = true;
			itemIsInHand = true;
			homePosition = transform.position;
		}
	}

	void Dropped(Vector3 pointer)
	{
		Transform ware = null;
		if (state == "cooked")
		{
			ware = FreeWare(dish == 0 ? "1_" : "2_", "part 1", pointer);
			if (ware != null)
			{
				ware.GetChild(0).GetComponent<IngredientsController>().MakeDish();
				LeaveWare();
				Destroy(gameObject);
				Lesson("dish", dish);
				return;
			}
		}
		else if (state == "filled")
		{
			ware = FreeWare(dish == 0 ? "3_" : "4_", null, pointer);
			if (ware != null)
			{
				transform.SetParent(ware, false);
				transform.localPosition = new Vector3(0, 0, -0.2f);
				ware.GetComponent<CookingWareHandler_0>().isCookingWareEmpty = false;
				timer = 0;
				SetState("cooking");
				Lesson("oven", dish);
				return;
			}
		}
		else if (Near(pointer, GameObject.FindGameObjectWithTag("trashbin").transform))
		{
			PlayerPrefs.SetInt(SharedPreferences.totalDishesBurnt, PlayerPrefs.GetInt(SharedPreferences.totalDishesBurnt) + 1);
			LeaveWare();
			Destroy(gameObject);
			return;
		}
		transform.position = homePosition;
	}

	/// <summary>
	/// A new part on the ware, tappable and showing its state.
	/// </summary>
	void Part(Transform ware, int dishID, string partState)
	{
		GameObject part = new GameObject(dishID == 0 ? "Main" : "Appetizer");
		part.transform.SetParent(ware, false);
		part.transform.localPosition = new Vector3(0, 0, -0.2f);
		part.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		part.AddComponent<BoxCollider>();
		part.AddComponent<Text>();
		IngredientsController controller = part.AddComponent<IngredientsController>();
		controller.dish = dishID;
		controller.SetState(partState);
		if (ware.GetComponent<CookingWareHandler_0>() != null)
		{
			ware.GetComponent<CookingWareHandler_0>().isCookingWareEmpty = false;
		}
	}

	void MakeDish()
	{
		SetState("dish");
		ProductMover mover = gameObject.AddComponent<ProductMover>();
		mover.enabled = false;
		mover.factoryID = dish;
	}

	void PutOnPlate(int id)
	{
		GameObject plate = GameObject.FindGameObjectWithTag("serverPlate");
		GameObject item = new GameObject(id == 7 ? "Drink" : "SideOrder");
		item.transform.SetParent(plate.transform, false);
		item.transform.localPosition = new Vector3(0, 0.15f * MainGameController.deliveryQueueItems, -(0.2f * MainGameController.deliveryQueueItems + 0.1f));
		item.AddComponent<Text>().text = item.name;
		ProductMover mover = item.AddComponent<ProductMover>();
		mover.enabled = false;
		mover.factoryID = id;
		MainGameController.deliveryQueueItems++;
		MainGameController.deliveryQueueItemsContent.Add(id);
	}

	void SetState(string newState)
	{
		state = newState;
		GetComponent<Text>().text = state;
	}

	void LeaveWare()
	{
		CookingWareHandler_0 ware = transform.parent.GetComponent<CookingWareHandler_0>();
		if (ware != null)
		{
			ware.isCookingWareEmpty = true;
		}
		transform.SetParent(null);
		gameObject.SetActive(false);
	}

	bool IsOn(string stove, string otherStove)
	{
		return transform.parent != null && (transform.parent.name.StartsWith(stove) || transform.parent.name.StartsWith(otherStove));
	}

	static bool Bake()
	{
		return MapController.selectedRestaurant == 1 || MapController.selectedRestaurant == 3;
	}

	/// <summary>
	/// The first active KitchenWare slot of that kind (under the pointer, when one is given) that
	/// is empty (partState null) or holds a part in that state.
	/// </summary>
	static Transform FreeWare(string kind, string partState, Vector3? pointer = null)
	{
		foreach (Transform ware in GameObject.Find("KitchenWare").transform)
		{
			if (ware.name.StartsWith(kind) && ware.gameObject.activeInHierarchy && (pointer == null || Near(pointer.Value, ware)) &&
				(partState == null ? ware.childCount == 0 : ware.childCount > 0 && ware.GetChild(0).GetComponent<IngredientsController>() != null && ware.GetChild(0).GetComponent<IngredientsController>().state == partState))
			{
				return ware;
			}
		}
		return null;
	}

	static bool Near(Vector3 pointer, Transform target)
	{
		return Vector3.Distance(new Vector3(pointer.x, pointer.y, 0), new Vector3(target.position.x, target.position.y, 0)) < 1f;
	}

	int Count()
	{
		return new int[] { DishCounter.GetMainDishPart01(), DishCounter.GetAppetizerPart01(), DishCounter.GetMainDishPart02(), DishCounter.GetAppetizerPart02() }[factoryID - 1];
	}

	void TakeOne()
	{
		if (factoryID == 1) DishCounter.AddMainDishPart01(-1);
		if (factoryID == 2) DishCounter.AddAppetizerPart01(-1);
		if (factoryID == 3) DishCounter.AddMainDishPart02(-1);
		if (factoryID == 4) DishCounter.AddAppetizerPart02(-1);
	}

	/// <summary>
	/// Nothing burns while a lesson is on: its trays stay locked, so a burnt part could not be made again.
	/// </summary>
	static bool LessonOn()
	{
		GameObject manager = GameObject.Find("TutorialManager");
		return manager != null && ((manager.GetComponent<TutorialControllerCook>() != null && manager.GetComponent<TutorialControllerCook>().isTutorialActive)
			|| (manager.GetComponent<TutorialControllerBake>() != null && manager.GetComponent<TutorialControllerBake>().isTutorialActive));
	}

	/// <summary>
	/// The lesson step each kitchen action answers while a lesson runs, in each lesson's own step numbers:
	/// the action, the dish (0 main, 1 appetizer) and the step the lesson is on. The only place
	/// the kitchen and the refill buttons call the lessons.
	/// </summary>
	public static void Lesson(string action, int dishID)
	{
		GameObject manager = GameObject.Find("TutorialManager");
		TutorialControllerCook cook = manager == null ? null : manager.GetComponent<TutorialControllerCook>();
		TutorialControllerBake bake = manager == null ? null : manager.GetComponent<TutorialControllerBake>();
		if (cook != null && cook.isTutorialActive)
		{
			switch (action + dishID + "@" + cook.stepID)
			{
				case "part10@1": case "part11@7": case "cooked0@2": case "cooked1@8": case "drink0@18":
					cook.PropogateToNextStep();
					cook.RunBasicTutorialWithStepID(cook.stepID);
					break;
				case "part20@2": cook.HighLight1stStove(); break;
				case "part21@8": cook.HighLight2ndStove(); break;
				case "dish0@3": cook.Dish1Cooked(); break;
				case "dish1@9": cook.Dish2Cooked(); break;
				case "glass0@19": cook.FinishTutorialSteps(); break;
				case "refill0@11": cook.FinishRefillButtonTut(); break;
			}
		}
		else if (bake != null && bake.isTutorialActive)
		{
			switch (action + dishID + "@" + bake.stepID)
			{
				case "part10@1": case "part11@11": case "part20@2": case "part21@12": case "drink0@26":
					bake.PropogateToNextStep();
					bake.RunBasicTutorialWithStepID(bake.stepID);
					break;
				case "oven0@3": bake.HighLight1stStove(); break;
				case "oven1@13": bake.HighLight2ndStove(); break;
				case "baked0@3": bake.stepID = 8; bake.Dish1Cooked(); break;
				case "baked1@13": bake.Dish2Cooked(); break;
				case "served0@8": bake.stepID = 11; bake.RunBasicTutorialWithStepID(11); break;
				case "glass0@27": bake.FinishTutorialSteps(); break;
				case "refill0@19": bake.FinishRefillButtonTut(); break;
			}
		}
	}
}
