/*
 * Shows one pose of a character by turning on the matching child object and turning off the rest.
 */
using UnityEngine;

public class KellyAnimation : MonoBehaviour {

	public enum State {
		Blinking = 0,
		GoodJob = 1,
		Hello = 2
	}

    [SerializeField]
	private GameObject[] kellyStates;

	/// <summary>
	/// The enum value is used directly as the array index, so kellyStates must be ordered as
	/// Blinking, GoodJob, Hello; an index outside the array leaves every pose inactive.
	/// </summary>
	public void Animate(State state) {
        int switchState = (int)state;
        for(int toDeactivateIndex = 0; toDeactivateIndex < kellyStates.Length; toDeactivateIndex++)
		{
            if(toDeactivateIndex == switchState)
            {
                kellyStates[toDeactivateIndex].SetActive(true);
            }
            else
            {
                kellyStates[toDeactivateIndex].SetActive(false);
            }
		}
	}


}
