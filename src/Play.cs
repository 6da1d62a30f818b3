using UnityEngine;

public class Play : MonoBehaviour
 {
	//Use mouse down to control
	public void OnMouseDown()
	{
		//Goto level 1
		Application.LoadLevel(1);
	}
}
