/*
 * Stores the clicked button's object name as the difficulty, then loads the game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DifficultyLevel : MonoBehaviour {

	public void setDifficulty(){
		GameManager.difficultyLevel = gameObject.name;
		SceneManager.LoadScene ("Scene1");
	}
}
