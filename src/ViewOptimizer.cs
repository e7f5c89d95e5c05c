/*
 * Shows a shop item's overlay while the item's collider is inside this trigger and hides it on
 * exit: child 2 for mods and child 1 for atoms. These are the same children OpenShopMod and
 * OpenShopAtom hide when a shop opens.
 */
using UnityEngine;

public class ViewOptimizer : MonoBehaviour
{
    public string currentIDOrientation;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        // Every collider that enters must carry ObjectID, because objectID is read without a
        // check.
        if (col.GetComponent<ObjectID>().objectID == "shop_mod")
        {
            col.transform.GetChild(2).gameObject.SetActive(true);
           
        }else if (col.GetComponent<ObjectID>().objectID == "shop_atom")
        {
            col.transform.GetChild(1).gameObject.SetActive(true);

        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.GetComponent<ObjectID>().objectID == "shop_mod")
        {
            col.transform.GetChild(2).gameObject.SetActive(false);

        }
        else if (col.GetComponent<ObjectID>().objectID == "shop_atom")
        {
            col.transform.GetChild(1).gameObject.SetActive(false);

        }
    }
}
