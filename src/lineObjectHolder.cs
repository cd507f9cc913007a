/*
 * Holds two GameObject references set in the Inspector, with no behaviour.
 */
using UnityEngine;

public class lineObjectHolder : MonoBehaviour {
    
    public GameObject object1;
    public GameObject object2;
    
}
