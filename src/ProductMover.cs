/*
 * Lets a product be dragged while the mouse button is held and delivered onto the object tagged
 * serverPlate. While the product is dragged, the plate turns grey when it is within 1 unit. On
 * release, the product is either stacked on the plate and recorded in MainGameController's
 * delivery queue, or destroyed if it is too far away.
 */
using UnityEngine;
using System.Collections;

public class ProductMover : MonoBehaviour {

    public int factoryID;

    bool canGetDragged;

    GameObject serverPlate;
    bool isFinished;

    float minDeliveryDistance;
    float myDistance;
    
    Vector3 _Pos;
    // Use this for initialization
    void Awake () {
        canGetDragged = true;
        minDeliveryDistance = 1.0f;
        isFinished = false;
        serverPlate = GameObject.FindGameObjectWithTag("serverPlate");    
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButton(0) && canGetDragged)
        {
            followInputPosition();
            changePlateColor();
        }
        // Runs on the first frame with no mouse button and no touch, so a product that is not
        // pressed on its first updated frame is resolved at once; isFinished prevents a second
        // check.
        if (!Input.GetMouseButton(0) && !(Input.touches.Length >= 1) && !isFinished)
        {
            checkCorrectPlacement();
        }
    }

    void changePlateColor()
    {
        // The plate colour changes only while IngredientsController.itemIsInHand is set.
        if (!IngredientsController.itemIsInHand)
        {
            return;
        }
        myDistance = Vector3.Distance (serverPlate.transform.position, this.gameObject.transform.position);
        if (myDistance < minDeliveryDistance)
        {
            serverPlate.GetComponent<Renderer>().material.color = new Color(0.5f, 0.5f, 0.5f);
            
        }
        else
        {
            serverPlate.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
        }
    }

   void checkCorrectPlacement()
   {
        float distance = Vector3.Distance(serverPlate.transform.position, this.gameObject.transform.position);
        if (distance < minDeliveryDistance)
        {
            transform.parent = serverPlate.transform;
            // Each queued item sits 0.15 higher and 0.2 further back: with deliveryQueueItems at
            // 2, y is plate.y + 0.3 and z is plate.z - 0.5, and x stays where the product was
            // released.
            transform.position = new Vector3(transform.position.x,
                serverPlate.transform.position.y + 0.15f * (MainGameController.deliveryQueueItems),
                 serverPlate.transform.position.z - (0.2f * MainGameController.deliveryQueueItems + 0.1f));

            // The count is incremented after positioning, so the next delivered item takes the
            // next slot.
            MainGameController.deliveryQueueItems++;
            MainGameController.deliveryQueueItemsContent.Add(factoryID);
            print("Delivery Queue Items: " + string.Join(", ", MainGameController.deliveryQueueItemsContent));
            serverPlate.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
            this.GetComponent<ProductMover>().enabled = (false);
        }
        else
        {
            Destroy(this.gameObject);
        }
        isFinished = true;
   }

    void followInputPosition()
    {
        _Pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // z is pinned at -0.5, so the dragged product stays at a fixed depth whatever the camera
        // returns.
        _Pos = new Vector3(_Pos.x, _Pos.y, -0.5f);
        this.transform.position = (_Pos) + new Vector3(0, 0, 0);
        
    }
}
