/// <summary>
/// Base for saved parameter sets. Setters call FlagAsDirty, which marks the set as changed and runs
/// the UpdateParameterInternal hook. CheckCompatibility runs the subclass upgrade only when
/// SaveManager reports a version upgrade.
/// </summary>
public abstract class BaseParameter
{
    public void CheckCompatibility()
    {
        int prevMain, prevSub;

        if (SaveManager.IsVersionUpgrade(out prevMain, out prevSub))
        {
            CheckCompatibility(prevMain, prevSub);
        }
    }
    public abstract void Initialize();

    protected abstract void CheckCompatibility(int prevMain, int prevSub);

    //STD.

    public bool isDirty { get; private set; }

    public void ClearDirtyFlag()
    {
        isDirty = false;
    }

    protected virtual void UpdateParameterInternal()
    {
    }

    protected void FlagAsDirty()
    {
        isDirty = true;
        UpdateParameterInternal();
    }
}
