/// <summary>
/// A depth of field effect whose focus the camera moves.
/// </summary>
public interface IDepthOfField
{
	void SetFocalDistance(float distance);
}
