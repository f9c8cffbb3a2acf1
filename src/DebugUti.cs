/*
 * Logs an error message with a red "Error:" prefix through rich-text color tags.
 */
using UnityEngine;

public class DebugUti : MonoBehaviour {


	
    public static void ErrorLog(string st)
        {
        Debug.Log("<color=red> Error: </color>" + st);
        }
	
}
