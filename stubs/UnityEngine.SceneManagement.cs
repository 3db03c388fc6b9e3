// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): not Unity. A scene asked for is
// loaded by the Engine at the start of the next step, with the builder that example/ registered.
namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name;
	}

	public static class SceneManager {

		public static void LoadScene (string name) {
			Engine.nextScene = name;
		}

		public static Scene GetActiveScene () {
			return new Scene { name = Engine.sceneName };
		}
	}
}
