// Stand-in for Unity's scene manager: it holds the loaded scene's objects, and a load waits in
// pending until the engine (the example) takes it at the end of the frame.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static string pending;

		public static void LoadScene (string sceneName) {
			pending = sceneName;
		}
	}
}
