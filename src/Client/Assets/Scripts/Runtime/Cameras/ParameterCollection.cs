using UnityEngine;

//================================================================
/**
* @class ParameterCollection
* @brief Collection of scriptable parameters.
* 
* Acts as a central location for positional values and other
* various tunable parameters with scene scope.
*/
//================================================================
public static class ParameterCollection
{
	/// <summary>
	/// MenuCamera multiplies this spacing by a preview index to get its x target.
	/// </summary>
	public static float MENU_ROUTE_PREVIEW_DISTANCE = 25f;

	public static float MENU_WORKSHOP_HEIGHT = 12f;
}
