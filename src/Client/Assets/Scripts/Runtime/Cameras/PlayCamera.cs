using UnityEngine;

//================================================================
/**
* @class PlayCamera
*
* @brief Camera behaviors while in play mode.
*
* Follows the player using the attached FollowCamera.
*/
//================================================================
public class PlayCamera : CameraBase
{
    FollowCamera followCamera { get; set; }
	/// <summary>
	/// FollowCamera must be on the same GameObject and initialized before a target is set. The
	/// player must already exist at this point.
	/// </summary>
	protected override void OnInitialize()
	{
        followCamera = GetComponent<FollowCamera>();
        followCamera.Initialize();
        SetTarget(PlayerManager.player.playerTransform);
	}

    public void SetTarget(Transform target)
    {
        followCamera.SetTarget(target);
    }

    public void SetRotation(float headingRotation)
    {
        followCamera.SetRotation(headingRotation);
    }
}
