/*
 * Holds an inspector-editable divisor value that defaults to 2.
 */
using UnityEngine;

public class PS3Resize : MonoBehaviour {

    public float DivideByAmount = 2f;
    
    void Awake ()
    {
    }		
}
