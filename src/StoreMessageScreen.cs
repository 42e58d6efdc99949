/*
 * Shows a given message string in the store message overlay's label.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreMessageScreen : MonoBehaviour
{

    public Text myInfoString;

    public void SetMessage( string aString )
    {
        myInfoString.text = aString;
    }

}
