/*
 * Holds the props of a mode; EntranceMover reads them by index.
 */
using UnityEngine;

public class EntranceExtraElements : MonoBehaviour {

	public GameObject [] extraElements; 
	
}
