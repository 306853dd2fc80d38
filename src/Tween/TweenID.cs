// value type: Tweener sets internalID on its field, and ValueType.Equals compares it as a value
public struct TweenID
{
	public int internalID;
}
