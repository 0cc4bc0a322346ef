// Stands in for NJG MiniMap's map marker.
using UnityEngine;

public class NJGMapItem : MonoBehaviour {
	public int type; // the marker's icon; 8 is "finished"
}
