/*
 * Lets other code set an environment Animator's playback speed; Start and Update are empty.
 */
using UnityEngine;

public class EnvironmentAnimationController : MonoBehaviour 
{
	public GameObject obj;
	public Animator animator;

	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}

    public void SetAnimationSpeed(float speed)
    {
        animator.speed = speed;
    }
}
