// Stands in for CN Controls' touch sticks: reads the engine's input axes.
using UnityEngine;

namespace CnControls {
	public static class CnInputManager {
		public static float GetAxis(string name) { return Input.GetAxis(name); }
	}
}
