// Stands in for Standard Assets' CrossPlatformInput: virtual axes and the on-screen Joystick.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput {
	public static class CrossPlatformInputManager {
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		// A registered virtual axis's value, else the engine's input axis.
		public static float GetAxis(string name) {
			return axes.TryGetValue(name, out float v) ? v : Input.GetAxis(name);
		}

		public static bool AxisExists(string name) { return axes.ContainsKey(name); }

		public static void RegisterVirtualAxis(string name) {
			if (!axes.ContainsKey(name)) axes[name] = 0;
		}

		public static void UnRegisterVirtualAxis(string name) { axes.Remove(name); }

		// Registers the axis if missing.
		public static void SetAxis(string name, float value) { axes[name] = value; }
	}

	public class Joystick : MonoBehaviour {
		public string horizontal_axis = "Horizontal";
		public string vertical_axis = "Vertical";

		void OnEnable() {
			CrossPlatformInputManager.RegisterVirtualAxis(horizontal_axis);
			CrossPlatformInputManager.RegisterVirtualAxis(vertical_axis);
		}

		void OnDisable() {
			CrossPlatformInputManager.UnRegisterVirtualAxis(horizontal_axis);
			CrossPlatformInputManager.UnRegisterVirtualAxis(vertical_axis);
		}

		// Puts both axes back to 0.
		public void reset() {
			CrossPlatformInputManager.SetAxis(horizontal_axis, 0);
			CrossPlatformInputManager.SetAxis(vertical_axis, 0);
		}
	}
}
