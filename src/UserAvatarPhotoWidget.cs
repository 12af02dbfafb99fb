/*
 * Component with empty Start and Update hooks; it keeps no state.
 */
using UnityEngine;

public class UserAvatarPhotoWidget : MonoBehaviour
{
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
}
