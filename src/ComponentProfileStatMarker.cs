/*
 * Shows one profile stat through three texts: the total after a bonus, the stat's name, and the
 * signed bonus. Each text is coloured by the sign of the value it is given. The three setters are
 * independent of each other.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComponentProfileStatMarker : MonoBehaviour {

    public Text myStatTotal;
    public Text myStatName;
    public Text myStatMod;

    private static Color green = new Color(0f, 1f, 0f, 1.0f);
    private static Color red = new Color(1.0f, 0f, 0f, 1.0f);
    private static Color white = new Color(1.0f, 1.0f, 1.0f, 1.0f);

    /// <summary>
    /// Shows the sum, so 12 and 3 give a green "15". An add of zero or less gives white, never red.
    /// </summary>
    public void SetStatTotal(int aCurentValue, int aAddValue)
    {
        myStatTotal.text = (aCurentValue + aAddValue).ToString();
        if(aAddValue > 0)
        {
            myStatTotal.color = green;
        }
        else
        {
            myStatTotal.color = white;
        }
    }

    /// <summary>
    /// A negative value keeps its own minus sign and shows red, and zero hides the text. A positive
    /// value gets a "+" prefix and is green only when aHigherFlag is set, otherwise white; e.g. 2
    /// with the flag false shows a white "+2".
    /// </summary>
    public void SetStatMod(int aValue, bool aHigherFlag) // if higher flag is true higher is better
    {
        if (aValue < 0)
        {
            myStatMod.text = aValue.ToString();
            myStatMod.gameObject.SetActive(true);
            myStatMod.color = red;
            
        }
        else if (aValue == 0)
        {
            myStatMod.gameObject.SetActive(false);

        }
        else   // positive
        {
            myStatMod.gameObject.SetActive(true);
            myStatMod.text = "+" + aValue.ToString();
            if(aHigherFlag)
                myStatMod.color = green;
            else
                myStatMod.color = white;
        }
    }
    /// <summary>
    /// Tints the name by sign alone: zero is white, positive is green, negative is red.
    /// </summary>
    public void SetStatTextColorForValue(int aValue)
    {
        if (aValue == 0)
        {
            myStatName.color = white;

        }
        else if (aValue > 0)
        {
            myStatName.color = green; 
        }
        else
        {
            myStatName.color = red;
           
        }
    }
}
