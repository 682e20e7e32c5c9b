using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of copies of pooledObject. Any copy that is inactive in the hierarchy counts as free.
/// </summary>
public class SuperchargedPoolerScript : MonoBehaviour
{
    public static SuperchargedPoolerScript current;
    public GameObject pooledObject;
    public List<GameObject> pooledObjects;
    public int pooledAmount = 5;
    public bool willGrow = true;

    void Awake()
    {
        // The last instance to run Awake becomes current.
        current = this;
    }

    void Start()
    {
        // Start rebuilds the list with pooledAmount inactive copies, replacing anything assigned
        // in the Inspector.
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    /// <summary>
    /// Returns the first inactive copy without activating it. A caller that leaves it inactive will
    /// get the same object again. Returns null when the pool is full and willGrow is false.
    /// </summary>
    public GameObject GetPooledObject()
    {
        //loop through the pooledObjects list
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            //if pooledObject in this index is NOT active in the hierarchy
            if (!pooledObjects[i].activeInHierarchy)
            {
                //return that pooledObject
                return pooledObjects[i];
            }
        }
        //if willGrow is true
        if (willGrow)
        {
            //then create a temp gameObject and instantiate a copy of pooledObject
            GameObject obj = Instantiate(pooledObject);
            //add obj to the pooledObjects list
            pooledObjects.Add(obj);
            //return obj
            return obj;
        }
        //return null
        return null;
    }
}
