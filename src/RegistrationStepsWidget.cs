/*
 * Lights the registration progress lamps up to a given step.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using I2.Loc;

public class RegistrationStepsWidget : MonoBehaviour {

	public Image[] lightLampImages;

	void Start (){
		
	}

	public void SetProgressStep(int step){

		// Steps 2 and 3 both give pgs 0, lighting only the first lamp; step 4 gives 3 - 2 = 1,
		// lighting the first two lamps.
		if (step >= 3) {
			step--;
		}

		int pgs = step - 2;

		for (int i = 0; i < lightLampImages.Length; i++) {
			if (i > pgs) {
				if (lightLampImages [i].gameObject.activeSelf) {
					lightLampImages [i].gameObject.SetActive (false);
				}
			} else {
				lightLampImages [i].gameObject.SetActive (true);
			}
		}

	}

}
