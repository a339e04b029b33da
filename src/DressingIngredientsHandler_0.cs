/*
 * On a new touch or a left click, casts a ray from the main camera. If the ray hits an object
 * tagged ingredient whose name matches this object, and this object's Movmentchecking.check is
 * true, a dressing is placed. The dressing is a prefab chosen by factoryID, spawned at this
 * position as a child of this object, and it replaces an earlier child.
 */
using UnityEngine;

public class DressingIngredientsHandler_0 : MonoBehaviour {

    public GameObject[] ingredientsArray;

    public int factoryID;

    RaycastHit hitInfo;
    Ray ray;
    // Use this for initialization
    void Start () {
	
	}
    void Update () {

        managePlayerTouch();

    }
    void managePlayerTouch()
    {
        if (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began)
        {
             ray = Camera.main.ScreenPointToRay(Input.touches[0].position);

        }
        else if (Input.GetMouseButtonDown(0))
        {
             ray = Camera.main.ScreenPointToRay(Input.mousePosition);
             
        }
        else {
            // Without a new touch or click, no ray is cast this frame.
            return;
        }
        if (Physics.Raycast(ray, out hitInfo))
        {
            GameObject hittedObj = hitInfo.transform.gameObject;
            if (hittedObj.tag == "ingredient" && hittedObj.name== this.gameObject.name && this.gameObject.GetComponent<Movmentchecking>().check)
            {
               
                placeDressing();
                
            }
        }
    }


    void placeDressing(){
       
        // For factoryID 3, this object's own renderer is hidden and the spawned dressing is
        // flattened to a fixed scale further down.
        if (factoryID == 3)
        {
            this.transform.GetComponent<Renderer>().enabled = (false);
        }
        Vector3 ingredientPosition = this.transform.position;
        // factoryID is 1-based: factoryID 1 spawns ingredientsArray[0].
        GameObject dressing = Instantiate(ingredientsArray[factoryID-1], ingredientPosition ,Quaternion.Euler(90f, 180f, 0f)) as GameObject;
        dressing.transform.parent = this.transform;
        dressing.name = factoryID.ToString();
        // The new dressing is appended as the last child, so when there is more than one child the
        // first child is destroyed, leaving the newest one.
        if (dressing.transform.parent.childCount > 1)
        {
            Destroy(dressing.transform.parent.GetChild(0).gameObject);
        }
        dressing.GetComponent<DressingMover_0>().enabled = (true);
        if (factoryID==3)
        {
            dressing.transform.localScale = new Vector3(0.2f,0.01f,0.125f);
        }
        else { }
        
    }

}
