/// <summary>
/// Bundles all game-relevant accumulated vehicle parameters (speed, acceleration, braking, etc.)
/// </summary>
public class LocomotionParameter
{
    /// <summary>
    /// Starts with all six values at zero.
    /// </summary>
    public LocomotionParameter()
    {
        ResetValues();
    }

    /// <summary>
    /// Stores six values directly, e.g. one part's stats or a normalised result.
    /// </summary>
    public LocomotionParameter(float speed, float acceleration, float braking, float handling, float grip, float weight) 
    {
        this.speed = speed;
        this.acceleration = acceleration;
        this.braking = braking;
        this.handling = handling;
        this.grip = grip;
        this.weight = weight;
    }

    //interface
    public float speed { get; private set; }
    public float acceleration { get; private set; }
    public float braking { get; private set; }
    public float handling { get; private set; }
    public float grip { get; private set; }
    public float weight { get; private set; }

    /// <summary>
    /// Zeroes every value so sums can be built up again.
    /// </summary>
    public void ResetValues()
    {
        speed = 0f;
        acceleration = 0f;
        braking = 0f;
        handling = 0f;
        grip = 0f;
        weight = 0f;
    }

    /// <summary>
    /// Adds component-wise. For example, speed 2 plus a part with speed 3 gives 5; this is how
    /// per-part stats are summed into vehicle totals.
    /// </summary>
    public void AddPartValues(LocomotionParameter otherLP)
    {
        speed += otherLP.speed;
        acceleration += otherLP.acceleration;
        braking += otherLP.braking;
        handling += otherLP.handling;
        grip += otherLP.grip;
        weight += otherLP.weight;
    }

}
